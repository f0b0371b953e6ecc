using System;
using System.Collections.Generic;
using System.Linq;
using DataShapesZT.DataShapesZT;
using Dynamo.Graph.Nodes;
using Xunit;

namespace DataShapesZT.Tests
{
    public class NodeModelTests
    {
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
            var node = (NodeModel)Activator.CreateInstance(nodeType);
            var raised = new List<string>();
            node.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
            node.Modified += modified => raised.Add("Modified");

            foreach (var (name, value) in new (string, object)[] { ("SliderValue", 128.0), ("rValue", "1"), ("gValue", "2"), ("bValue", "3") })
            {
                nodeType.GetProperty(name).SetValue(node, value);
                Assert.Equal(value, nodeType.GetProperty(name).GetValue(node));
            }

            Assert.Equal(new[] { "SliderValue", "Modified", "rValue", "Modified", "gValue", "Modified", "bValue", "Modified" }, raised);
        }
    }
}
