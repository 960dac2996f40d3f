/*
 * Defines empty virtual hooks for walking a parsed microflow expression, paired as Enter and Exit
 * calls for each kind of expression node, so that a subclass overrides only the hooks it needs.
 * Enter hooks receive the parser context, and Exit hooks also take the expression object that
 * matches that node. The sequence and binary hooks are typed with a general ParserRuleContext
 * instead of a rule-specific context, and receive the operator and operand parse trees directly.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenranix.Modeler.Parsers;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class MicroflowExpressionsBaseListener
    {
        public virtual void EnterMxExpression(MxExpressionsParser.MxExpressionContext context)
        {
        }

        /// <summary>
        /// Exit for the whole expression takes the root Expr.
        /// </summary>
        public virtual void ExitMxExpression(MxExpressionsParser.MxExpressionContext context, Expr expression)
        {
        }

        public virtual void EnterIfExpr(MxExpressionsParser.IfExprContext context)
        {
        }

        /// <summary>
        /// Exit takes the IfExpr built for the conditional.
        /// </summary>
        public virtual void ExitIfExpr(MxExpressionsParser.IfExprContext context, IfExpr ifExpr)
        {
        }

        /// <summary>
        /// Receives the operators and the operand trees of a sequence as separate arrays; the
        /// matching Exit gets a plain Expr rather than a specific node type.
        /// </summary>
        public virtual void EnterSequenceExpr(ParserRuleContext context, IParseTree[] ops, IParseTree[] expressions)
        {
        }

        public virtual void ExitSequenceExpr(ParserRuleContext context, Expr expr)
        {
        }

        /// <summary>
        /// Receives the operator token and the operand contexts. The matching Exit is typed with
        /// FunctionCallExpr, as ExitUnaryExpr is.
        /// </summary>
        public virtual void EnterBinaryExpr(ParserRuleContext context, IToken op, ParserRuleContext[] expressions)
        {
        }

        public virtual void ExitBinaryExpr(ParserRuleContext context, FunctionCallExpr functionCallExpr)
        {
        }

        public virtual void EnterLiteralExpr(MxExpressionsParser.LiteralExprContext context)
        {
        }

        public virtual void ExitLiteralExpr(MxExpressionsParser.LiteralExprContext context, LiteralExpr literalExpr)
        {
        }

        public virtual void EnterUnaryExpr(MxExpressionsParser.UnaryExprContext context)
        {
        }

        public virtual void ExitUnaryExpr(MxExpressionsParser.UnaryExprContext context, FunctionCallExpr functionCallExpr)
        {
        }

        public virtual void EnterFunctionCall(MxExpressionsParser.FunctionCallContext context)
        {
        }

        /// <summary>
        /// Exit takes the FunctionCallExpr for a named function call.
        /// </summary>
        public virtual void ExitFunctionCall(MxExpressionsParser.FunctionCallContext context, FunctionCallExpr functionCallExpr)
        {
        }

        public virtual void EnterVariableReference(MxExpressionsParser.VariableReferenceContext context)
        {
        }

        /// <summary>
        /// Exit takes the VariableExpr for a variable reference.
        /// </summary>
        public virtual void ExitVariableReference(MxExpressionsParser.VariableReferenceContext context, VariableExpr variableExpr)
        {
        }

        public virtual void EnterConstantExpr(MxExpressionsParser.ConstantExprContext context)
        {
        }

        public virtual void ExitConstantExpr(MxExpressionsParser.ConstantExprContext context, ConstantExpr constantExpr)
        {
        }

        public virtual void EnterXasTokenExpr(MxExpressionsParser.XasTokenExprContext context)
        {
        }

        /// <summary>
        /// Exit takes a RuntimeTokenExpr for this context.
        /// </summary>
        public virtual void ExitXasTokenExpr(MxExpressionsParser.XasTokenExprContext context, RuntimeTokenExpr runtimeTokenExpr)
        {
        }

        public virtual void EnterEnumerationValue(MxExpressionsParser.EnumerationValueContext context)
        {
        }

        /// <summary>
        /// Exit takes the EnumerationValueExpr for an enumeration value.
        /// </summary>
        public virtual void ExitEnumerationValue(MxExpressionsParser.EnumerationValueContext context, EnumerationValueExpr enumerationValueExpr)
        {
        }

        public virtual void EnterAttribute(MxExpressionsParser.AttributeContext context)
        {
        }

        /// <summary>
        /// The attribute, association and entity hooks pass path step objects (AttributeStep,
        /// AssociationStep, EntityStep) rather than Expr nodes.
        /// </summary>
        public virtual void ExitAttribute(MxExpressionsParser.AttributeContext context, AttributeStep attributeStep)
        {
        }

        public virtual void EnterAssociationPath(MxExpressionsParser.AssociationPathContext context)
        {
        }

        public virtual void ExitAssociationPath(MxExpressionsParser.AssociationPathContext context, AssociationStep associationStep)
        {
        }

        /// <summary>
        /// Takes an EntityPathContext even though the hook is named EnterEntity.
        /// </summary>
        public virtual void EnterEntity(MxExpressionsParser.EntityPathContext context)
        {
        }

        public virtual void ExitEntity(MxExpressionsParser.EntityPathContext context, EntityStep entityStep)
        {
        }
    }
}
