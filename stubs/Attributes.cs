// A stand-in for Dynamo, the host program that loads this package: the attributes that
// the package's classes carry.
using System;

namespace Dynamo.Graph.Nodes
{
    public class IsDesignScriptCompatibleAttribute : Attribute { }

    public class NodeNameAttribute : Attribute
    {
        public NodeNameAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>
    /// These stub attributes drop their arguments; Dynamo's keep them for the library and the port
    /// tooltips.
    /// </summary>
    public class NodeDescriptionAttribute : Attribute { public NodeDescriptionAttribute(string description) { } }
    public class NodeCategoryAttribute : Attribute { public NodeCategoryAttribute(string category) { } }
    public class InPortNamesAttribute : Attribute { public InPortNamesAttribute(params string[] names) { } }
    public class InPortTypesAttribute : Attribute { public InPortTypesAttribute(params string[] types) { } }
    public class InPortDescriptionsAttribute : Attribute { public InPortDescriptionsAttribute(params string[] descriptions) { } }
    public class OutPortNamesAttribute : Attribute { public OutPortNamesAttribute(params string[] names) { } }
    public class OutPortTypesAttribute : Attribute { public OutPortTypesAttribute(params string[] types) { } }
    public class OutPortDescriptionsAttribute : Attribute { public OutPortDescriptionsAttribute(params string[] descriptions) { } }
}

namespace Autodesk.DesignScript.Runtime
{
    public class IsVisibleInDynamoLibraryAttribute : Attribute { public IsVisibleInDynamoLibraryAttribute(bool visible) { } }
}
