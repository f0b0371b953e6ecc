// A stand-in for Dynamo, the host program that loads this package: the node base class
// and its ports, with only the members that the package calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using ProtoCore.AST.AssociativeAST;

namespace Dynamo.Graph.Nodes
{
    public abstract class NodeModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // The host listens here to run the node again.
        public event System.Action<NodeModel> Modified;

        public ObservableCollection<PortModel> InPorts { get; } = new ObservableCollection<PortModel>();
        public ObservableCollection<PortModel> OutPorts { get; } = new ObservableCollection<PortModel>();

        // Why the last run failed, or null when it did not.
        public string ErrorMessage { get; internal set; }

        protected NodeModel()
        {
        }

        protected NodeModel(IEnumerable<PortModel> inPorts, IEnumerable<PortModel> outPorts)
        {
            foreach (var port in inPorts) InPorts.Add(port);
            foreach (var port in outPorts) OutPorts.Add(port);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnNodeModified(bool forceExecute = false)
        {
            Modified?.Invoke(this);
        }

        // Dynamo wires the ports up here; the stand-in already holds them in InPorts and OutPorts.
        protected void RegisterAllPorts()
        {
        }

        // A node that builds nothing has no output, so a run of it gives null.
        public virtual IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
        {
            return Enumerable.Empty<AssociativeNode>();
        }

        public IdentifierNode GetAstIdentifierForOutputIndex(int outputIndex)
        {
            return new IdentifierNode("out" + outputIndex);
        }
    }

    public enum PortType { Input, Output }

    public class PortData
    {
        public PortData(string name, string toolTip)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class PortModel
    {
        public PortModel(PortType portType, NodeModel owner, PortData data)
            : this(portType, data.Name)
        {
        }

        // Used when a saved graph is opened: a port is saved as its type and name.
        [JsonConstructor]
        PortModel(PortType portType, string name)
        {
            PortType = portType;
            Name = name;
        }

        public PortType PortType { get; }
        public string Name { get; }
    }
}
