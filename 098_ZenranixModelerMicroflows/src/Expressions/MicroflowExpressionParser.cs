/*
 * Turns microflow expression text into an Expr syntax tree. ParseExpression hands the generated
 * ANTLR lexer and parser to ASTBuilder, with a listener that walks the parse tree. On each rule's
 * Enter the listener opens a frame on one shared ASTStack. On the matching Exit it pops that
 * frame, builds a node from the children collected under it, and forwards the event to an optional
 * caller-supplied listener. The root node is kept in Expression when the outermost rule exits and
 * becomes the parse result. A nested token describer gives ASTBuilder a readable name and a
 * category for each token type.
 */
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Zenranix.Modeler.Microflows.Expressions;

public class MicroflowExpressionParser
{
    /// <summary>
    /// Parses a (microflow) expression into a stream of tokens. <br/>
    /// </summary>
    /// <param name="expression">The expression to lex.</param>
    public static ITextTokenStream ParseTokenStream(string expression)
    {
        // Runs only the lexer, with the same MxExpressionsLexer that ParseExpression uses, so both
        // produce the same tokens for a given string.
        return ASTBuilder.ParseTokenStream(expression, src => new MxExpressionsLexer(src));
    }

    /// <summary>
    /// When no listener is passed, a bare MicroflowExpressionsBaseListener is used, so the inner
    /// listener can forward every Enter/Exit event without null checks.
    /// </summary>
    public static ASTBuilder.ParseResult<Expr> ParseExpression(string expression, MicroflowExpressionsBaseListener expressionListener = null)
    {
        // mxExpression is the start rule, so the whole string must match a single expression rule;
        // a fresh tree-building listener is created for each call.
        var expr = ASTBuilder.ParseIntoListener<MxExpressionsParser, MicroflowExpressionsListener>(expression,
                        src => new MxExpressionsLexer(src),
                        str => new MxExpressionsParser(str),
                        (MxExpressionsParser parser) => parser.mxExpression(),
                        new MicroflowExpressionsListener(expressionListener ?? new MicroflowExpressionsBaseListener()),
                        parser => new MicroflowExpressionTokenDescriber(parser));
        
        // Keeps the ParseResult wrapper and replaces the listener with its root Expr, which is
        // assigned only in ExitMxExpression.
        return expr.Select(v => v.Expression);
    }

    /// <summary>
    /// Gives each token type one or more display names and a TokenCategory: literals, names and
    /// variables are Highlight, the keywords if/empty/true/false are StrictToken (quoted names),
    /// and parentheses and end of input are Suppressed.
    /// </summary>
    private class MicroflowExpressionTokenDescriber : TokenDescriberBase<MxExpressionsParser>
    {
        public MicroflowExpressionTokenDescriber(MxExpressionsParser parser):base(parser, new Dictionary<int, (Func<MxExpressionsParser,string[]>, TokenCategory)>{
            { MxExpressionsParser.XAS , (Fixed("values"), TokenCategory.Highlight)},
            { MxExpressionsParser.XAAS , (Fixed("values"), TokenCategory.Highlight)},
            { MxExpressionsParser.XAST , (Fixed("values"), TokenCategory.Highlight)},
            { MxExpressionsParser.STRING , (Fixed("constants"), TokenCategory.Highlight)},
            { MxExpressionsParser.INTEGER , (Fixed("constants"), TokenCategory.Highlight)},
            { MxExpressionsParser.FLOAT , (Fixed("constants"), TokenCategory.Highlight)},
            { MxExpressionsParser.IDENTIFIER , (Fixed("tokens"), TokenCategory.Highlight)},
            { MxExpressionsParser.QUALIFIED_NAME , (Fixed("tokens"), TokenCategory.Highlight)},
            { MxExpressionsParser.VARIABLE , (Fixed("variables"), TokenCategory.Highlight)},
            { MxExpressionsParser.XVARIABLE , (Fixed("variables"), TokenCategory.Highlight)},
            { MxExpressionsParser.ENUMERATION_VALUE , (Fixed("enumeration values"), TokenCategory.Highlight)},
            { MxExpressionsParser.XENUMERATION_VALUE , (Fixed("enumeration values"), TokenCategory.Highlight)},
            { MxExpressionsParser.DOT , (DetermineContextSpecificTokenName, TokenCategory.Highlight)},
            { MxExpressionsParser.SLASH , (DetermineContextSpecificTokenName, TokenCategory.Highlight)},
            
            { MxExpressionsParser.IF , (Fixed("'if'"), TokenCategory.StrictToken)},
            { MxExpressionsParser.EMPTY_TERM , (Fixed("'empty'"), TokenCategory.StrictToken)},
            { MxExpressionsParser.BOOLEAN , (Fixed("'true'", "'false'"), TokenCategory.StrictToken)},
            
            { MxExpressionsParser.LPAREN , (Fixed("parenthesis"), TokenCategory.Suppressed)},
            { MxExpressionsParser.RPAREN , (Fixed("parenthesis"), TokenCategory.Suppressed)},
            
            { MxExpressionsParser.Eof , (Fixed("<end of expression>"), TokenCategory.Suppressed)},
        })
        {
            
        }

        /// <summary>
        /// DOT and SLASH get names from the rule the parser is in when asked. In a PathPartContext
        /// they read as "attributes"/"associations", in an EntityPathContext as "entities", and in
        /// any other rule as "functions".
        /// </summary>
        private static string[] DetermineContextSpecificTokenName(MxExpressionsParser parser) => parser.RuleContext switch
        {
            MxExpressionsParser.PathPartContext => new string[]{ "attributes", "associations"},
            MxExpressionsParser.EntityPathContext => new string[]{ "entities"},
            _ => new string[]{ "functions" },
        };
    }

    private class MicroflowExpressionsListener : MxExpressionsBaseListener
    {
        /// <summary>
        /// Null until ExitMxExpression runs for the root rule; the private setter means only this
        /// listener assigns it.
        /// </summary>
        public Expr Expression { get; private set; }
        /// <summary>
        /// Receives a forwarded copy of every Enter/Exit event, with the built node on Exit where
        /// the signature allows.
        /// </summary>
        private MicroflowExpressionsBaseListener expressionListener;
        private readonly ASTStack ast;

        public MicroflowExpressionsListener(MicroflowExpressionsBaseListener expressionListener)
        {
            this.expressionListener = expressionListener;
            // Each built node gets its source range from the rule context it was built for,
            // through ParserUtils.ApplyRange.
            ast = new ASTStack((context, node) => ParserUtils.ApplyRange(context, node));
        }

        public override void EnterMxExpression(MxExpressionsParser.MxExpressionContext context) => ast.EnterItem(context, expressionListener.EnterMxExpression);
        public override void ExitMxExpression(MxExpressionsParser.MxExpressionContext context)
        {
            var result = ast.ExitItem(context);
            // The root frame is expected to hold the single top-level expression, which becomes
            // Expression before the outer listener is told.
            Expression = result.GetChild<Expr>();
            expressionListener.ExitMxExpression(context, Expression);
        }

        /// <summary>
        /// The first argument gates this frame on the else branch being a valid node, so an
        /// if-expression is only framed when all three parts parsed.
        /// </summary>
        public override void EnterIfExpr(MxExpressionsParser.IfExprContext context) => ast.EnterItem(ParserUtils.IsValidNode(context.elseExpr), context, expressionListener.EnterIfExpr);
        /// <summary>
        /// The check demands exactly three child expressions, and the builder reads them in source
        /// order: condition, then-branch, else-branch.
        /// </summary>
        public override void ExitIfExpr(MxExpressionsParser.IfExprContext context) => ast.ExitItem(ParserUtils.IsValidNode(context.elseExpr), context, result => result.GetChildren<Expr>().Count == 3, result => {
            var exprs = result.GetChildren<Expr>();
            return new IfExpr(exprs[0], exprs[1], exprs[2]);
        }, expressionListener.ExitIfExpr);

        /// <summary>
        /// Shared by or, and, additive and multiplicative rules. The frame is gated on at least one
        /// operator being present, and ExitSequenceExpr computes the same condition from the same
        /// operators.
        /// </summary>
        void EnterSequenceExpr(ParserRuleContext context, IParseTree[] ops, IParseTree[] expressions) => ast.EnterItem
        (
            ops.Any(),
            context,
            _ => expressionListener.EnterSequenceExpr(context, ops, expressions)
        );

        void ExitSequenceExpr(ParserRuleContext context, IParseTree[] ops) => ast.ExitItem(ops.Any(), context, result => {
            var arguments = result.GetChildrenWithContext<Expr>();
            // Zip pairs each operator with the operand to its right and stops at the shorter list.
            // For a or b or c this gives (or, b) and (or, c); a surplus operator with no operand
            // is dropped.
            var mappedOps = ops.Select(op => op.GetText()).Zip(arguments.Skip(1)).ToList(); 
            // With no operands the result is a bare call named after the first operator, and with
            // one operand it is that operator applied to it. Otherwise Aggregate folds left from
            // a: or(a, b), then or(or(a, b), c). AddRange widens each new node from the first
            // operand's context to the current operand's.
            return !arguments.Any() ? new FunctionCallExpr(ops.First().GetText()) : 
                   !mappedOps.Any() ? new FunctionCallExpr(ops.First().GetText(), arguments.First().Element) : 
                   mappedOps.Aggregate(arguments.First().Element, (acc, arg) => new FunctionCallExpr(arg.First, acc, arg.Second.Element).AddRange(acc, arguments.First().Context, arg.Second.Context));
        }, expressionListener.ExitSequenceExpr);

        /// <summary>
        /// Equality and relational rules carry at most one operator token, so the frame opens only
        /// when op is not null.
        /// </summary>
        void EnterBinaryExpr(ParserRuleContext context, IToken op, ParserRuleContext[] children) => ast.EnterItem
        (
            op != null,
            context,
            _ => expressionListener.EnterBinaryExpr(context, op, children)
        );

        /// <summary>
        /// All collected child expressions become the arguments of one call named by the operator
        /// text, with an empty name if op is null.
        /// </summary>
        void ExitBinaryExpr(ParserRuleContext context, IToken op) => ast.ExitItem(op != null, context, result => new FunctionCallExpr(op?.Text ?? "", result.GetChildren<Expr>().ToArray()), expressionListener.ExitBinaryExpr);

        void EnterLiteralExpr(MxExpressionsParser.LiteralExprContext context) => ast.EnterItem(context, expressionListener.EnterLiteralExpr);
        /// <summary>
        /// getValue turns the literal's terminal node into the stored value; the LiteralExpr has no
        /// child nodes.
        /// </summary>
        void ExitLiteralExpr(MxExpressionsParser.LiteralExprContext context, ITerminalNode node, Func<ITerminalNode, object> getValue) => ast.ExitItem(context, _ => new LiteralExpr(getValue(node)), expressionListener.ExitLiteralExpr);

        /// <summary>
        /// OR and AND are terminal tokens, while additive and multiplicative operators are sub-rule
        /// contexts; all of them reach ExitSequenceExpr as parse trees whose GetText gives the
        /// operator.
        /// </summary>
        public override void EnterOrExpr(MxExpressionsParser.OrExprContext context) => EnterSequenceExpr(context, [.. context.OR()], [.. context.andExpr()]);
        public override void ExitOrExpr(MxExpressionsParser.OrExprContext context) => ExitSequenceExpr(context, [.. context.OR()]);

        public override void EnterAndExpr(MxExpressionsParser.AndExprContext context) => EnterSequenceExpr(context, [.. context.AND()], [.. context.equalityExpr()]);
        public override void ExitAndExpr(MxExpressionsParser.AndExprContext context) => ExitSequenceExpr(context, [.. context.AND()]);
        
        public override void EnterEqualityExpr(MxExpressionsParser.EqualityExprContext context) => EnterBinaryExpr(context, context.op, Enumerable.ToArray<ParserRuleContext>(context.relationalExpr()));
        public override void ExitEqualityExpr(MxExpressionsParser.EqualityExprContext context) => ExitBinaryExpr(context, context.op);

        public override void EnterRelationalExpr(MxExpressionsParser.RelationalExprContext context) => EnterBinaryExpr(context, context.op, Enumerable.ToArray<ParserRuleContext>(context.additiveExpr()));
        public override void ExitRelationalExpr(MxExpressionsParser.RelationalExprContext context) => ExitBinaryExpr(context, context.op);
        
        public override void EnterAdditiveExpr(MxExpressionsParser.AdditiveExprContext context) => EnterSequenceExpr(context, [.. context.additiveExprOp()], [.. context.multiplicativeExpr()]);
        public override void ExitAdditiveExpr(MxExpressionsParser.AdditiveExprContext context) => ExitSequenceExpr(context, [.. context.additiveExprOp()]);
        
        public override void EnterMultiplicativeExpr(MxExpressionsParser.MultiplicativeExprContext context) => EnterSequenceExpr(context, [.. context.multiplicativeExprOp()], [.. context.unaryExpr()]);
        public override void ExitMultiplicativeExpr(MxExpressionsParser.MultiplicativeExprContext context) => ExitSequenceExpr(context, [.. context.multiplicativeExprOp()]);
        
        /// <summary>
        /// Negation is framed only when a MINUS token is present, and becomes a "-" call on its
        /// operand at exit.
        /// </summary>
        public override void EnterUnaryExpr(MxExpressionsParser.UnaryExprContext context) => ast.EnterItem(context.MINUS() != null, context, expressionListener.EnterUnaryExpr);
        public override void ExitUnaryExpr(MxExpressionsParser.UnaryExprContext context) => ast.ExitItem(ParserUtils.IsValidNode(context.MINUS()), context, result => new FunctionCallExpr("-", result.GetChildren<Expr>().ToArray()), expressionListener.ExitUnaryExpr);
        
        public override void EnterLiteralBoolean(MxExpressionsParser.LiteralBooleanContext context) => EnterLiteralExpr(context);
        /// <summary>
        /// bool.Parse ignores letter case and surrounding white space, so the BOOLEAN token's text
        /// maps directly to true or false.
        /// </summary>
        public override void ExitLiteralBoolean(MxExpressionsParser.LiteralBooleanContext context) => ExitLiteralExpr(context, context.BOOLEAN(), b => bool.Parse(b.GetText()));
        
        public override void EnterLiteralEmpty(MxExpressionsParser.LiteralEmptyContext context) => EnterLiteralExpr(context);
        /// <summary>
        /// empty and null both produce a LiteralExpr holding null, so the tree does not tell the
        /// two keywords apart.
        /// </summary>
        public override void ExitLiteralEmpty(MxExpressionsParser.LiteralEmptyContext context) => ExitLiteralExpr(context, context.EMPTY_TERM(), _ => (object)null);
        
        public override void EnterLiteralNull(MxExpressionsParser.LiteralNullContext context) => EnterLiteralExpr(context);
        public override void ExitLiteralNull(MxExpressionsParser.LiteralNullContext context) => ExitLiteralExpr(context, context.NULL(), _ => (object)null);
        
        public override void EnterLiteralInteger(MxExpressionsParser.LiteralIntegerContext context) => EnterLiteralExpr(context);
        /// <summary>
        /// Integer literals are stored as 64-bit long values.
        /// </summary>
        public override void ExitLiteralInteger(MxExpressionsParser.LiteralIntegerContext context) => ExitLiteralExpr(context, context.INTEGER(), n => n.ParseChecked(long.Parse));
        
        public override void EnterLiteralFloat(MxExpressionsParser.LiteralFloatContext context) => EnterLiteralExpr(context);
        /// <summary>
        /// The invariant culture makes '.' the decimal separator on any machine, so "1.5" becomes
        /// 1.5m as a decimal rather than a binary floating-point value.
        /// </summary>
        public override void ExitLiteralFloat(MxExpressionsParser.LiteralFloatContext context) => ExitLiteralExpr(context, context.FLOAT(), n => n.ParseChecked(v => decimal.Parse(v, NumberFormatInfo.InvariantInfo)));
        
        public override void EnterLiteralString(MxExpressionsParser.LiteralStringContext context) => EnterLiteralExpr(context);
        /// <summary>
        /// After StripSurroundingChars(1), doubled single quotes are collapsed, so the inner text
        /// it''s becomes it's.
        /// </summary>
        public override void ExitLiteralString(MxExpressionsParser.LiteralStringContext context) => ExitLiteralExpr(context, context.STRING(), n => n.GetText().StripSurroundingChars(1).Replace("''", "'"));
        
        public override void EnterFunctionCall(MxExpressionsParser.FunctionCallContext context) => ast.EnterItem(context, expressionListener.EnterFunctionCall);
        /// <summary>
        /// The function name is the full text of functionCallNameHook, and the arguments are the
        /// child expressions in source order.
        /// </summary>
        public override void ExitFunctionCall(MxExpressionsParser.FunctionCallContext context) => ast.ExitItem(context, result => new FunctionCallExpr(context.functionCallNameHook().GetText(), result.GetChildren<Expr>().ToArray()), expressionListener.ExitFunctionCall);
        
        public override void EnterVariableReference(MxExpressionsParser.VariableReferenceContext context) => ast.EnterItem(context, expressionListener.EnterVariableReference);
        /// <summary>
        /// The variable token is kept as an AntlrToken, and the optional PathStep child holds any
        /// attribute or association path after it.
        /// </summary>
        public override void ExitVariableReference(MxExpressionsParser.VariableReferenceContext context) => ast.ExitItem(context, result => new VariableExpr(AntlrToken.From(context.VARIABLE().Symbol), result.GetChild<PathStep>()), expressionListener.ExitVariableReference);
        
        public override void EnterConstantExpr(MxExpressionsParser.ConstantExprContext context) => ast.EnterItem(context, expressionListener.EnterConstantExpr);
        public override void ExitConstantExpr(MxExpressionsParser.ConstantExprContext context) => ast.ExitItem(context, _ => new ConstantExpr(AntlrToken.From(context.CONSTANT().Symbol)), expressionListener.ExitConstantExpr);
        
        public override void EnterXasTokenExpr(MxExpressionsParser.XasTokenExprContext context) => ast.EnterItem(context, expressionListener.EnterXasTokenExpr);
        /// <summary>
        /// The stored text is the token's text after StripSurroundingChars(2) is applied.
        /// </summary>
        public override void ExitXasTokenExpr(MxExpressionsParser.XasTokenExprContext context) => ast.ExitItem(context, _ => new RuntimeTokenExpr(context.GetText().StripSurroundingChars(2)), expressionListener.ExitXasTokenExpr);
        
        public override void EnterEnumerationValue(MxExpressionsParser.EnumerationValueContext context) => ast.EnterItem(context, expressionListener.EnterEnumerationValue);
        public override void ExitEnumerationValue(MxExpressionsParser.EnumerationValueContext context) => ast.ExitItem(context, _ => new EnumerationValueExpr(AntlrToken.From(context.ENUMERATION_VALUE().Symbol)), expressionListener.ExitEnumerationValue);
        
        public override void EnterAttribute(MxExpressionsParser.AttributeContext context) => ast.EnterItem(context, expressionListener.EnterAttribute);
        public override void ExitAttribute(MxExpressionsParser.AttributeContext context) => ast.ExitItem(context, _ => new AttributeStep(AntlrToken.From(context.IDENTIFIER().Symbol)), expressionListener.ExitAttribute);
        
        public override void EnterAssociationPath(MxExpressionsParser.AssociationPathContext context) => ast.EnterItem(context, expressionListener.EnterAssociationPath);
        /// <summary>
        /// Gated on a valid QUALIFIED_NAME. The association step wraps that name and the EntityStep
        /// collected below it, chaining association to entity.
        /// </summary>
        public override void ExitAssociationPath(MxExpressionsParser.AssociationPathContext context) => ast.ExitItem(ParserUtils.IsValidNode(context.QUALIFIED_NAME()), context, result => new AssociationStep(AntlrToken.From(context.QUALIFIED_NAME().Symbol), result.GetChild<EntityStep>()), expressionListener.ExitAssociationPath);

        public override void EnterEntityPath(MxExpressionsParser.EntityPathContext context) => ast.EnterItem(ParserUtils.IsValidNode(context.QUALIFIED_NAME()), context, expressionListener.EnterEntity);
        /// <summary>
        /// Enter and Exit check the same QUALIFIED_NAME validity. The entity step keeps its own
        /// PathStep child, so a path can continue from association to entity to a further step.
        /// </summary>
        public override void ExitEntityPath(MxExpressionsParser.EntityPathContext context) => ast.ExitItem(ParserUtils.IsValidNode(context.QUALIFIED_NAME()), context, result => new EntityStep(AntlrToken.From(context.QUALIFIED_NAME().Symbol), result.GetChild<PathStep>()), expressionListener.ExitEntity);
    }
}
