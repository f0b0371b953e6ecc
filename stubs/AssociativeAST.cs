// A stand-in for Dynamo's engine: the expression nodes that a node's BuildOutputAst builds.
using System;
using System.Collections.Generic;

namespace ProtoCore.AST.AssociativeAST
{
    public abstract class AssociativeNode { }

    public class IdentifierNode : AssociativeNode
    {
        public IdentifierNode(string value) { Value = value; }
        public string Value { get; }
    }

    public class IntNode : AssociativeNode
    {
        public IntNode(int value) { Value = value; }
        public int Value { get; }
    }

    public class FunctionCallNode : AssociativeNode
    {
        /// <summary>
        /// This stub keeps the delegate itself so the runner can invoke it directly; Dynamo's
        /// AstFactory turns it into a call by the method's name.
        /// </summary>
        public FunctionCallNode(Delegate function, List<AssociativeNode> arguments)
        {
            Function = function;
            Arguments = arguments;
        }

        public Delegate Function { get; }
        public List<AssociativeNode> Arguments { get; }
    }

    // Assigns the value of RightNode to the identifier LeftNode.
    public class BinaryExpressionNode : AssociativeNode
    {
        public BinaryExpressionNode(IdentifierNode leftNode, AssociativeNode rightNode)
        {
            LeftNode = leftNode;
            RightNode = rightNode;
        }

        public IdentifierNode LeftNode { get; }
        public AssociativeNode RightNode { get; }
    }

    public static class AstFactory
    {
        public static IntNode BuildIntNode(int value) => new IntNode(value);

        public static FunctionCallNode BuildFunctionCall<T1, T2, TResult>(Func<T1, T2, TResult> function, List<AssociativeNode> arguments)
            => new FunctionCallNode(function, arguments);

        public static FunctionCallNode BuildFunctionCall<T1, T2, T3, T4, TResult>(Func<T1, T2, T3, T4, TResult> function, List<AssociativeNode> arguments)
            => new FunctionCallNode(function, arguments);

        public static BinaryExpressionNode BuildAssignment(IdentifierNode leftNode, AssociativeNode rightNode)
            => new BinaryExpressionNode(leftNode, rightNode);
    }
}
