// A stand-in for Dynamo's engine, in its plainest form: it runs one node on its own.
using System;
using System.Collections.Generic;
using System.Linq;
using Dynamo.Graph.Nodes;
using ProtoCore.AST.AssociativeAST;

namespace Dynamo.Engine
{
    public static class NodeRunner
    {
        // Binds one identifier to each input value, builds the node's output with BuildOutputAst
        // and gives the value assigned to its first output. When that fails, the node keeps the
        // failure's message, the run gives null and the host goes on.
        public static object Run(NodeModel node, params object[] inputs)
        {
            var values = new Dictionary<string, object>();
            var inputNodes = new List<AssociativeNode>();
            for (int i = 0; i < inputs.Length; i++)
            {
                values["in" + i] = inputs[i];
                inputNodes.Add(new IdentifierNode("in" + i));
            }

            try
            {
                foreach (BinaryExpressionNode assignment in node.BuildOutputAst(inputNodes))
                    values[assignment.LeftNode.Value] = Evaluate(assignment.RightNode, values);
            }
            catch (Exception e)
            {
                node.ErrorMessage = e.GetBaseException().Message;
                return null;
            }

            node.ErrorMessage = null;
            values.TryGetValue(node.GetAstIdentifierForOutputIndex(0).Value, out var output);
            return output;
        }

        static object Evaluate(AssociativeNode expression, Dictionary<string, object> values)
        {
            switch (expression)
            {
                case IntNode number:
                    return number.Value;
                case IdentifierNode identifier:
                    return values[identifier.Value];
                case FunctionCallNode call:
                    return call.Function.DynamicInvoke(call.Arguments.Select(argument => Evaluate(argument, values)).ToArray());
                default:
                    throw new NotSupportedException(expression.GetType().Name);
            }
        }
    }
}
