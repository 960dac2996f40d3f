using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Zenranix.Modeler.Parsers {
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

/// <summary>
/// This class provides an empty implementation of <see cref="IMxExpressionsListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[GeneratedCode("ANTLR", "4.13.1")]
[DebuggerNonUserCode]
[CLSCompliant(false)]
public class MxExpressionsBaseListener : IMxExpressionsListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.mxExpression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMxExpression([NotNull] MxExpressionsParser.MxExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.mxExpression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMxExpression([NotNull] MxExpressionsParser.MxExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExpr([NotNull] MxExpressionsParser.ExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExpr([NotNull] MxExpressionsParser.ExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.ifExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterIfExpr([NotNull] MxExpressionsParser.IfExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.ifExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitIfExpr([NotNull] MxExpressionsParser.IfExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.primaryExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExprHook([NotNull] MxExpressionsParser.PrimaryExprHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.primaryExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExprHook([NotNull] MxExpressionsParser.PrimaryExprHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.multiplicativeExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMultiplicativeExprOp([NotNull] MxExpressionsParser.MultiplicativeExprOpContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.multiplicativeExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMultiplicativeExprOp([NotNull] MxExpressionsParser.MultiplicativeExprOpContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.constantExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConstantExpr([NotNull] MxExpressionsParser.ConstantExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.constantExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConstantExpr([NotNull] MxExpressionsParser.ConstantExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.xasTokenExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterXasTokenExpr([NotNull] MxExpressionsParser.XasTokenExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.xasTokenExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitXasTokenExpr([NotNull] MxExpressionsParser.XasTokenExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.enumerationValue"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEnumerationValue([NotNull] MxExpressionsParser.EnumerationValueContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.enumerationValue"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEnumerationValue([NotNull] MxExpressionsParser.EnumerationValueContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.pathPart"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPathPart([NotNull] MxExpressionsParser.PathPartContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.pathPart"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPathPart([NotNull] MxExpressionsParser.PathPartContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.attribute"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAttribute([NotNull] MxExpressionsParser.AttributeContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.attribute"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAttribute([NotNull] MxExpressionsParser.AttributeContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.associationPath"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAssociationPath([NotNull] MxExpressionsParser.AssociationPathContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.associationPath"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAssociationPath([NotNull] MxExpressionsParser.AssociationPathContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.entityPath"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEntityPath([NotNull] MxExpressionsParser.EntityPathContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.entityPath"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEntityPath([NotNull] MxExpressionsParser.EntityPathContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.variableReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterVariableReference([NotNull] MxExpressionsParser.VariableReferenceContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.variableReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitVariableReference([NotNull] MxExpressionsParser.VariableReferenceContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.orExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterOrExpr([NotNull] MxExpressionsParser.OrExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.orExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitOrExpr([NotNull] MxExpressionsParser.OrExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.andExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAndExpr([NotNull] MxExpressionsParser.AndExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.andExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAndExpr([NotNull] MxExpressionsParser.AndExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.equalityExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEqualityExpr([NotNull] MxExpressionsParser.EqualityExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.equalityExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEqualityExpr([NotNull] MxExpressionsParser.EqualityExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.relationalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterRelationalExpr([NotNull] MxExpressionsParser.RelationalExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.relationalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitRelationalExpr([NotNull] MxExpressionsParser.RelationalExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.additiveExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAdditiveExpr([NotNull] MxExpressionsParser.AdditiveExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.additiveExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAdditiveExpr([NotNull] MxExpressionsParser.AdditiveExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.additiveExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAdditiveExprOp([NotNull] MxExpressionsParser.AdditiveExprOpContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.additiveExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAdditiveExprOp([NotNull] MxExpressionsParser.AdditiveExprOpContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.multiplicativeExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMultiplicativeExpr([NotNull] MxExpressionsParser.MultiplicativeExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.multiplicativeExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMultiplicativeExpr([NotNull] MxExpressionsParser.MultiplicativeExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.unaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnaryExpr([NotNull] MxExpressionsParser.UnaryExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.unaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnaryExpr([NotNull] MxExpressionsParser.UnaryExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.primaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExpr([NotNull] MxExpressionsParser.PrimaryExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.primaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExpr([NotNull] MxExpressionsParser.PrimaryExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.literalExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralExprHook([NotNull] MxExpressionsParser.LiteralExprHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.literalExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralExprHook([NotNull] MxExpressionsParser.LiteralExprHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalBoolean</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralBoolean([NotNull] MxExpressionsParser.LiteralBooleanContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalBoolean</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralBoolean([NotNull] MxExpressionsParser.LiteralBooleanContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalEmpty</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralEmpty([NotNull] MxExpressionsParser.LiteralEmptyContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalEmpty</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralEmpty([NotNull] MxExpressionsParser.LiteralEmptyContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalNull</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralNull([NotNull] MxExpressionsParser.LiteralNullContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalNull</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralNull([NotNull] MxExpressionsParser.LiteralNullContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalInteger</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralInteger([NotNull] MxExpressionsParser.LiteralIntegerContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalInteger</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralInteger([NotNull] MxExpressionsParser.LiteralIntegerContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalFloat</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralFloat([NotNull] MxExpressionsParser.LiteralFloatContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalFloat</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralFloat([NotNull] MxExpressionsParser.LiteralFloatContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalString</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralString([NotNull] MxExpressionsParser.LiteralStringContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalString</c>
	/// labeled alternative in <see cref="MxExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralString([NotNull] MxExpressionsParser.LiteralStringContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.functionCall"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCall([NotNull] MxExpressionsParser.FunctionCallContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.functionCall"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCall([NotNull] MxExpressionsParser.FunctionCallContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.functionCallNameHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCallNameHook([NotNull] MxExpressionsParser.FunctionCallNameHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.functionCallNameHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCallNameHook([NotNull] MxExpressionsParser.FunctionCallNameHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.functionCallName"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCallName([NotNull] MxExpressionsParser.FunctionCallNameContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.functionCallName"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCallName([NotNull] MxExpressionsParser.FunctionCallNameContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="MxExpressionsParser.member"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMember([NotNull] MxExpressionsParser.MemberContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="MxExpressionsParser.member"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMember([NotNull] MxExpressionsParser.MemberContext context) { }

	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }

	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
	/// <inheritdoc/>
	/// <remarks>The default implementation does nothing.</remarks>
	public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
} // namespace Zenranix.Modeler.Parsers
