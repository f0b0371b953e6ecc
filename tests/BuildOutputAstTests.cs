/*
 * Runs each node once through NodeRunner and checks the colour channels of its output: the slider
 * gives Alpha and the R, G and B boxes give Red, Green and Blue. For GeomPreview the wired point
 * must come back as the very same object inside the GeometryColor. A box that does not hold a
 * number must make the run give null and leave a message, and a later run with valid text must
 * succeed and clear that message.
 */
using Autodesk.DesignScript.Geometry;
using DataShapesZT.DataShapesZT;
using Dynamo.Engine;
using Xunit;

namespace DataShapesZT.Tests
{
    public class BuildOutputAstTests
    {
        [Fact]
        public void ByArgbUIGivesTheColorOfTheSliderAndTheBoxes()
        {
            var node = new ByArgbUINodeModel { SliderValue = 10, rValue = "20", gValue = "30", bValue = "40" };

            var color = (DSCore.Color)NodeRunner.Run(node);

            Assert.Equal(new[] { 10, 20, 30, 40 }, new[] { color.Alpha, color.Red, color.Green, color.Blue });
        }

        [Fact]
        public void GeomPreviewGivesTheWiredGeometryWithThePickedColor()
        {
            var node = new GeomPreviewNodeModel { SliderValue = 50, rValue = "60", gValue = "70", bValue = "80" };
            var point = Point.ByCoordinates(1, 2, 3);

            var geometryColor = (Modifiers.GeometryColor)NodeRunner.Run(node, point);

            Assert.Same(point, geometryColor.Geometry);
            Assert.Equal(new[] { 50, 60, 70, 80 }, new[] { geometryColor.Color.Alpha, geometryColor.Color.Red, geometryColor.Color.Green, geometryColor.Color.Blue });
        }

        [Fact]
        public void AnEmptyBoxFailsTheNodeUntilItIsFilledAgain()
        {
            // Only the G box is set here, so the slider and the other boxes keep the node's
            // defaults, which must parse and fit 0 to 255 for the second run to succeed.
            var node = new ByArgbUINodeModel { gValue = "" };

            // The runner catches the failure itself, so the test gets null and a message instead
            // of an exception.
            Assert.Null(NodeRunner.Run(node));
            Assert.NotNull(node.ErrorMessage);

            node.gValue = "7";
            Assert.Equal(7, ((DSCore.Color)NodeRunner.Run(node)).Green);
            Assert.Null(node.ErrorMessage);
        }
    }
}
