// A stand-in for Dynamo, the host program that loads this package: the node view that a
// node's customization fills.
using System;
using System.Windows.Controls;
using Dynamo.Graph.Nodes;

namespace Dynamo.Controls
{
    public class NodeView : UserControl
    {
        public Grid inputGrid = new Grid();
    }
}

namespace Dynamo.Wpf
{
    public interface INodeViewCustomization<T> : IDisposable where T : NodeModel
    {
        void CustomizeView(T model, Dynamo.Controls.NodeView nodeView);
    }
}
