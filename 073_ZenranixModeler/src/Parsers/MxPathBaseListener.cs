using System;
using Antlr4.Runtime.Misc;
using IErrorNode = Antlr4.Runtime.Tree.IErrorNode;
using ITerminalNode = Antlr4.Runtime.Tree.ITerminalNode;

namespace Zenranix.Modeler.Parsers {
/// <remarks>
/// This class provides an empty implementation of <see cref="IMxPathListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </remarks>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.Diagnostics.DebuggerNonUserCode]
[System.CLSCompliant(false)]
public class MxPathBaseListener : IMxPathListener {
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.mxPathConstraint"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterMxPathConstraint([NotNull] MxPathParser.MxPathConstraintContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.mxPathConstraint"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitMxPathConstraint([NotNull] MxPathParser.MxPathConstraintContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.path"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterPath([NotNull] MxPathParser.PathContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.path"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitPath([NotNull] MxPathParser.PathContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.pathPart"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterPathPart([NotNull] MxPathParser.PathPartContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.pathPart"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitPathPart([NotNull] MxPathParser.PathPartContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.attribute"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterAttribute([NotNull] MxPathParser.AttributeContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.attribute"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitAttribute([NotNull] MxPathParser.AttributeContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.associationPath"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterAssociationPath([NotNull] MxPathParser.AssociationPathContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.associationPath"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitAssociationPath([NotNull] MxPathParser.AssociationPathContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.entityPath"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterEntityPath([NotNull] MxPathParser.EntityPathContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.entityPath"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitEntityPath([NotNull] MxPathParser.EntityPathContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.predicate"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterPredicate([NotNull] MxPathParser.PredicateContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.predicate"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitPredicate([NotNull] MxPathParser.PredicateContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>primaryExprHook</c>
    /// labeled alternative in <see cref="MxPathParser.xpathExprSingle"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterPrimaryExprHook([NotNull] MxPathParser.PrimaryExprHookContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>primaryExprHook</c>
    /// labeled alternative in <see cref="MxPathParser.xpathExprSingle"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitPrimaryExprHook([NotNull] MxPathParser.PrimaryExprHookContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>idExpr</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterIdExpr([NotNull] MxPathParser.IdExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>idExpr</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitIdExpr([NotNull] MxPathParser.IdExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>literalExprHook</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralExprHook([NotNull] MxPathParser.LiteralExprHookContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>literalExprHook</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralExprHook([NotNull] MxPathParser.LiteralExprHookContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>doubleQuotedStringExpr</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterDoubleQuotedStringExpr([NotNull] MxPathParser.DoubleQuotedStringExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>doubleQuotedStringExpr</c>
    /// labeled alternative in <see cref="MxPathParser.primaryExprHook"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitDoubleQuotedStringExpr([NotNull] MxPathParser.DoubleQuotedStringExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by the <c>functionCallNameHook</c>
    /// labeled alternative in <see cref="MxPathParser.functionCall"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterFunctionCallNameHook([NotNull] MxPathParser.FunctionCallNameHookContext context) { }
    /// <summary>
    /// Exit a parse tree produced by the <c>functionCallNameHook</c>
    /// labeled alternative in <see cref="MxPathParser.functionCall"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitFunctionCallNameHook([NotNull] MxPathParser.FunctionCallNameHookContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.variableReference"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterVariableReference([NotNull] MxPathParser.VariableReferenceContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.variableReference"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitVariableReference([NotNull] MxPathParser.VariableReferenceContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.expr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterExpr([NotNull] MxPathParser.ExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.expr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitExpr([NotNull] MxPathParser.ExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.orExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterOrExpr([NotNull] MxPathParser.OrExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.orExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitOrExpr([NotNull] MxPathParser.OrExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.andExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterAndExpr([NotNull] MxPathParser.AndExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.andExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitAndExpr([NotNull] MxPathParser.AndExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.equalityExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterEqualityExpr([NotNull] MxPathParser.EqualityExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.equalityExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitEqualityExpr([NotNull] MxPathParser.EqualityExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.relationalExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterRelationalExpr([NotNull] MxPathParser.RelationalExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.relationalExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitRelationalExpr([NotNull] MxPathParser.RelationalExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.additiveExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterAdditiveExpr([NotNull] MxPathParser.AdditiveExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.additiveExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitAdditiveExpr([NotNull] MxPathParser.AdditiveExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.additiveExprOp"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterAdditiveExprOp([NotNull] MxPathParser.AdditiveExprOpContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.additiveExprOp"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitAdditiveExprOp([NotNull] MxPathParser.AdditiveExprOpContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.multiplicativeExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterMultiplicativeExpr([NotNull] MxPathParser.MultiplicativeExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.multiplicativeExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitMultiplicativeExpr([NotNull] MxPathParser.MultiplicativeExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.multiplicativeExprOp"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterMultiplicativeExprOp([NotNull] MxPathParser.MultiplicativeExprOpContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.multiplicativeExprOp"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitMultiplicativeExprOp([NotNull] MxPathParser.MultiplicativeExprOpContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.unaryExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterUnaryExpr([NotNull] MxPathParser.UnaryExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.unaryExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitUnaryExpr([NotNull] MxPathParser.UnaryExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.primaryExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterPrimaryExpr([NotNull] MxPathParser.PrimaryExprContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.primaryExpr"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitPrimaryExpr([NotNull] MxPathParser.PrimaryExprContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalBoolean"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralBoolean([NotNull] MxPathParser.LiteralBooleanContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalBoolean"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralBoolean([NotNull] MxPathParser.LiteralBooleanContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalEmpty"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralEmpty([NotNull] MxPathParser.LiteralEmptyContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalEmpty"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralEmpty([NotNull] MxPathParser.LiteralEmptyContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalNull"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralNull([NotNull] MxPathParser.LiteralNullContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalNull"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralNull([NotNull] MxPathParser.LiteralNullContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalInteger"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralInteger([NotNull] MxPathParser.LiteralIntegerContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalInteger"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralInteger([NotNull] MxPathParser.LiteralIntegerContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalFloat"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralFloat([NotNull] MxPathParser.LiteralFloatContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalFloat"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralFloat([NotNull] MxPathParser.LiteralFloatContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.literalString"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterLiteralString([NotNull] MxPathParser.LiteralStringContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.literalString"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitLiteralString([NotNull] MxPathParser.LiteralStringContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.functionCall"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterFunctionCall([NotNull] MxPathParser.FunctionCallContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.functionCall"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitFunctionCall([NotNull] MxPathParser.FunctionCallContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.functionCallName"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterFunctionCallName([NotNull] MxPathParser.FunctionCallNameContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.functionCallName"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitFunctionCallName([NotNull] MxPathParser.FunctionCallNameContext context) { }
    /// <summary>
    /// Enter a parse tree produced by <see cref="MxPathParser.member"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void EnterMember([NotNull] MxPathParser.MemberContext context) { }
    /// <summary>
    /// Exit a parse tree produced by <see cref="MxPathParser.member"/>.
    /// <para>The default implementation does nothing.</para>
    /// </summary>
    /// <param name="context">The parse tree.</param>
    public virtual void ExitMember([NotNull] MxPathParser.MemberContext context) { }

    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void EnterEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void ExitEveryRule([NotNull] Antlr4.Runtime.ParserRuleContext context) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
    /// <inheritdoc/>
    /// <remarks>The default implementation does nothing.</remarks>
    public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
} // namespace Zenranix.Modeler.Parsers
