using System;
using System.Diagnostics;
using System.CodeDom.Compiler;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Zenranix.Modeler.Parsers {
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

/// <summary>
/// This class provides an empty implementation of <see cref="IExpressionsParserListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[GeneratedCode("ANTLR", "4.13.1")]
[DebuggerNonUserCode]
[CLSCompliant(false)]
public class ExpressionsParserBaseListener : IExpressionsParserListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExpr([NotNull] ExpressionsParser.ExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExpr([NotNull] ExpressionsParser.ExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.orExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterOrExpr([NotNull] ExpressionsParser.OrExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.orExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitOrExpr([NotNull] ExpressionsParser.OrExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.andExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAndExpr([NotNull] ExpressionsParser.AndExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.andExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAndExpr([NotNull] ExpressionsParser.AndExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.equalityExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEqualityExpr([NotNull] ExpressionsParser.EqualityExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.equalityExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEqualityExpr([NotNull] ExpressionsParser.EqualityExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.relationalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterRelationalExpr([NotNull] ExpressionsParser.RelationalExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.relationalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitRelationalExpr([NotNull] ExpressionsParser.RelationalExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.additiveExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAdditiveExpr([NotNull] ExpressionsParser.AdditiveExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.additiveExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAdditiveExpr([NotNull] ExpressionsParser.AdditiveExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.additiveExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterAdditiveExprOp([NotNull] ExpressionsParser.AdditiveExprOpContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.additiveExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitAdditiveExprOp([NotNull] ExpressionsParser.AdditiveExprOpContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.multiplicativeExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMultiplicativeExpr([NotNull] ExpressionsParser.MultiplicativeExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.multiplicativeExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMultiplicativeExpr([NotNull] ExpressionsParser.MultiplicativeExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.multiplicativeExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMultiplicativeExprOp([NotNull] ExpressionsParser.MultiplicativeExprOpContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.multiplicativeExprOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMultiplicativeExprOp([NotNull] ExpressionsParser.MultiplicativeExprOpContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.unaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnaryExpr([NotNull] ExpressionsParser.UnaryExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.unaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnaryExpr([NotNull] ExpressionsParser.UnaryExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.primaryExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExprHook([NotNull] ExpressionsParser.PrimaryExprHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.primaryExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExprHook([NotNull] ExpressionsParser.PrimaryExprHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.primaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExpr([NotNull] ExpressionsParser.PrimaryExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.primaryExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExpr([NotNull] ExpressionsParser.PrimaryExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.literalExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralExprHook([NotNull] ExpressionsParser.LiteralExprHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.literalExprHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralExprHook([NotNull] ExpressionsParser.LiteralExprHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalBoolean</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralBoolean([NotNull] ExpressionsParser.LiteralBooleanContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalBoolean</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralBoolean([NotNull] ExpressionsParser.LiteralBooleanContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalEmpty</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralEmpty([NotNull] ExpressionsParser.LiteralEmptyContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalEmpty</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralEmpty([NotNull] ExpressionsParser.LiteralEmptyContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalNull</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralNull([NotNull] ExpressionsParser.LiteralNullContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalNull</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralNull([NotNull] ExpressionsParser.LiteralNullContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalInteger</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralInteger([NotNull] ExpressionsParser.LiteralIntegerContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalInteger</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralInteger([NotNull] ExpressionsParser.LiteralIntegerContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalFloat</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralFloat([NotNull] ExpressionsParser.LiteralFloatContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalFloat</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralFloat([NotNull] ExpressionsParser.LiteralFloatContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>literalString</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLiteralString([NotNull] ExpressionsParser.LiteralStringContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>literalString</c>
	/// labeled alternative in <see cref="ExpressionsParser.literalExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLiteralString([NotNull] ExpressionsParser.LiteralStringContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.functionCall"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCall([NotNull] ExpressionsParser.FunctionCallContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.functionCall"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCall([NotNull] ExpressionsParser.FunctionCallContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.functionCallNameHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCallNameHook([NotNull] ExpressionsParser.FunctionCallNameHookContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.functionCallNameHook"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCallNameHook([NotNull] ExpressionsParser.FunctionCallNameHookContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.functionCallName"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunctionCallName([NotNull] ExpressionsParser.FunctionCallNameContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.functionCallName"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunctionCallName([NotNull] ExpressionsParser.FunctionCallNameContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.variableReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterVariableReference([NotNull] ExpressionsParser.VariableReferenceContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.variableReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitVariableReference([NotNull] ExpressionsParser.VariableReferenceContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="ExpressionsParser.member"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMember([NotNull] ExpressionsParser.MemberContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="ExpressionsParser.member"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMember([NotNull] ExpressionsParser.MemberContext context) { }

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
