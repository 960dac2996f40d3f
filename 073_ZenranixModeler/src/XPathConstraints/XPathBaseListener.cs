/*
 * Defines hook points for walking a parsed MxPath constraint, with one Enter and one Exit method
 * per grammar construct. Every method is virtual and empty, so a subclass overrides only the hooks
 * it needs. Enter methods receive only the parser context. Exit methods also receive the model
 * object built for that construct, such as a LocationPath, a step, a literal or a
 * FunctionCallExpr.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Parsers;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
    using Antlr4.Runtime;
    using Antlr4.Runtime.Misc;
    using IParseTreeListener = Antlr4.Runtime.Tree.IParseTreeListener;
    using IToken = Antlr4.Runtime.IToken;
    using IParseTree = Antlr4.Runtime.Tree.IParseTree;
    using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;
    using MxPathParser = Zenranix.Modeler.Parsers.MxPathParser;
    using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

    public class XPathBaseListener
    {
        public virtual void EnterMxPathConstraint(MxPathParser.MxPathConstraintContext context) { }
        /// <summary>
        /// The constraint's Exit gets the list of its predicates rather than a single node.
        /// </summary>
        public virtual void ExitMxPathConstraint(MxPathParser.MxPathConstraintContext context, List<XPathPredicate> predicates) { }
        public virtual void EnterPredicate(MxPathParser.PredicateContext context) { }
        public virtual void ExitPredicate(MxPathParser.PredicateContext context, XPathPredicate predicate) { }
        public virtual void EnterPath(MxPathParser.PathContext context) { }
        /// <summary>
        /// A path's Exit gets the finished LocationPath, while attribute, association and entity
        /// steps each get their own step type.
        /// </summary>
        public virtual void ExitPath(MxPathParser.PathContext context, LocationPath locationPath) { }
        public virtual void EnterAttribute(MxPathParser.AttributeContext context) { }
        public virtual void ExitAttribute(MxPathParser.AttributeContext context, AttributeStep attributeStep) { }
        public virtual void EnterAssociationPath(MxPathParser.AssociationPathContext context) { }
        public virtual void ExitAssociationPath(MxPathParser.AssociationPathContext context, AssociationStep associationStep) { }
        public virtual void EnterEntity(MxPathParser.EntityPathContext context) { }
        public virtual void ExitEntity(MxPathParser.EntityPathContext context, EntityStep entityStep) { }
        public virtual void EnterIdExpr(MxPathParser.IdExprContext context) { }
        /// <summary>
        /// An identifier expression is handed over as a LocationPath rather than as a separate node
        /// type.
        /// </summary>
        public virtual void ExitIdExpr(MxPathParser.IdExprContext context, LocationPath locationPath) { }
        public virtual void EnterDoubleQuotedStringExpr(MxPathParser.DoubleQuotedStringExprContext context) { }
        public virtual void ExitDoubleQuotedStringExpr(MxPathParser.DoubleQuotedStringExprContext context, LiteralExpr literalExpr) { }
        /// <summary>
        /// Sequence and binary hooks take a general ParserRuleContext plus the operator tokens and
        /// operand children, so one hook can serve any rule context that carries such parts.
        /// </summary>
        public virtual void EnterSequenceExpr(ParserRuleContext context, IParseTree[] ops, IParseTree[] expressions) { }
        public virtual void ExitSequenceExpr(ParserRuleContext context, Expr result) { }
        public virtual void EnterBinaryExpr(ParserRuleContext context, IToken op, ParserRuleContext[] children) { }
        /// <summary>
        /// Binary and unary operators result in a FunctionCallExpr, so operators are modelled as
        /// function calls.
        /// </summary>
        public virtual void ExitBinaryExpr(ParserRuleContext context, FunctionCallExpr functionCallExpr) { }
        public virtual void EnterLiteralExpr(MxPathParser.LiteralExprContext context) { }
        public virtual void ExitLiteralExpr(MxPathParser.LiteralExprContext context, LiteralExpr literalExpr) { }
        public virtual void EnterUnaryExpr(MxPathParser.UnaryExprContext context) { }
        public virtual void ExitUnaryExpr(MxPathParser.UnaryExprContext context, FunctionCallExpr result) { }
        public virtual void EnterFunctionCall(MxPathParser.FunctionCallContext context) { }
        public virtual void ExitFunctionCall(MxPathParser.FunctionCallContext context, FunctionCallExpr result) { }
        public virtual void EnterVariableReference(MxPathParser.VariableReferenceContext context) { }
        /// <summary>
        /// A variable reference ends with a VariableExpr, which may carry a member step.
        /// </summary>
        public virtual void ExitVariableReference(MxPathParser.VariableReferenceContext context, VariableExpr variableExpr) { }
    }
}
