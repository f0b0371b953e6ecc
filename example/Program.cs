// Does the host's part for the two nodes: creates them, runs each one again when it is
// modified, and saves and opens them as a graph.
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.DesignScript.Geometry;
using DataShapesZT.DataShapesZT;
using Dynamo.Engine;
using Dynamo.Graph.Nodes;
using Newtonsoft.Json;

static class Program
{
    static readonly Point point = Point.ByCoordinates(1, 2, 3);

    static void Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- A R G B");
            Environment.Exit(2);
        }

        var geomPreview = new GeomPreviewNodeModel();
        var byArgbUI = new ByArgbUINodeModel();
        var nodes = new List<NodeModel> { geomPreview, byArgbUI };
        foreach (var node in nodes)
            node.Modified += Run;

        // As the views' bindings do: the slider gives A, the boxes' text R, G and B.
        geomPreview.SliderValue = byArgbUI.SliderValue = double.Parse(args[0]);
        geomPreview.rValue = byArgbUI.rValue = args[1];
        geomPreview.gValue = byArgbUI.gValue = args[2];
        geomPreview.bValue = byArgbUI.bValue = args[3];

        var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
        var graph = JsonConvert.SerializeObject(nodes, settings);
        Console.WriteLine("Reopened:");
        foreach (var node in JsonConvert.DeserializeObject<List<NodeModel>>(graph, settings))
            Run(node);
    }

    static void Run(NodeModel node)
    {
        var output = NodeRunner.Run(node, node is GeomPreviewNodeModel ? new object[] { point } : new object[0]);
        Console.WriteLine($"{node.GetType().GetCustomAttribute<NodeNameAttribute>().Name}: {output ?? "failed: " + node.ErrorMessage}");
    }
}
