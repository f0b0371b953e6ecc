/*
 * Checks the ports each node declares, the notifications its four picker values raise, and a save
 * and reopen through Json.NET. Ports are compared as "PortType Name" strings, so a reopened port
 * must keep both its type and its name. The round trip uses TypeNameHandling.Auto, which writes
 * the concrete node type into the JSON so that a list typed as the abstract NodeModel reads back
 * as the real node classes, values and ports included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DesignScript.Geometry;
using DataShapesZT.DataShapesZT;
using Dynamo.Engine;
using Dynamo.Graph.Nodes;
using Newtonsoft.Json;
using Xunit;

namespace DataShapesZT.Tests
{
    public class NodeModelTests
    {
        /// <summary>
        /// Joins each port's type and name, so the colour output of ByArgbUI gives "Output Color".
        /// </summary>
        static string[] Ports(IEnumerable<PortModel> ports) => ports.Select(port => port.PortType + " " + port.Name).ToArray();

        [Fact]
        public void GeomPreviewTakesGeometryAndGivesGeometryColor()
        {
            var node = new GeomPreviewNodeModel();
            Assert.Equal(new[] { "Input Geometry" }, Ports(node.InPorts));
            Assert.Equal(new[] { "Output GeometryColor" }, Ports(node.OutPorts));
        }

        [Fact]
        public void ByArgbUITakesNothingAndGivesColor()
        {
            var node = new ByArgbUINodeModel();
            Assert.Empty(node.InPorts);
            Assert.Equal(new[] { "Output Color" }, Ports(node.OutPorts));
        }

        [Theory]
        [InlineData(typeof(GeomPreviewNodeModel))]
        [InlineData(typeof(ByArgbUINodeModel))]
        public void EachPickerValueRaisesTheNameThatTheViewBindsAndMarksTheNodeModified(Type nodeType)
        {
            // Activator needs a public parameterless constructor, so each node class under test
            // must have one.
            var node = (NodeModel)Activator.CreateInstance(nodeType);
            var raised = new List<string>();
            node.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            node.Modified += modified => raised.Add("Modified");

            // Values go in by property name through reflection so one body covers both node
            // classes; the slider takes a double and the boxes take strings.
            foreach (var (name, value) in new (string, object)[] { ("SliderValue", 128.0), ("rValue", "1"), ("gValue", "2"), ("bValue", "3") })
            {
                nodeType.GetProperty(name).SetValue(node, value);
                // Reading the value back checks that the setter stores it as given, with no
                // conversion.
                Assert.Equal(value, nodeType.GetProperty(name).GetValue(node));
            }

            // Each set must raise exactly one change carrying its own name and then exactly one
            // Modified, in that order; an extra or missing notification breaks the sequence.
            Assert.Equal(new[] { "SliderValue", "Modified", "rValue", "Modified", "gValue", "Modified", "bValue", "Modified" }, raised);
        }

        [Fact]
        public void ASavedNodeReopensWithItsValuesPortsAndOutput()
        {
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            var node = new GeomPreviewNodeModel { SliderValue = 1, rValue = "2", gValue = "3", bValue = "4" };

            var graph = JsonConvert.SerializeObject(new List<NodeModel> { node }, settings);
            // Single fails the test unless exactly one node comes back from the graph.
            var reopened = (GeomPreviewNodeModel)JsonConvert.DeserializeObject<List<NodeModel>>(graph, settings).Single();

            // The slider reads back as 1.0 because the property holds a double, while the boxes
            // keep their text unchanged.
            Assert.Equal(new object[] { 1.0, "2", "3", "4" }, new object[] { reopened.SliderValue, reopened.rValue, reopened.gValue, reopened.bValue });
            Assert.Equal(Ports(node.InPorts), Ports(reopened.InPorts));
            Assert.Equal(Ports(node.OutPorts), Ports(reopened.OutPorts));
            var point = Point.ByCoordinates(1, 2, 3);
            // Outputs are compared as text because each run builds a new colour object; the text
            // holds the point and all four channels.
            Assert.Equal(NodeRunner.Run(node, point).ToString(), NodeRunner.Run(reopened, point).ToString());
        }
    }
}
