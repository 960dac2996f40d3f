/*
 * Turns constraint text into a list of XPathPredicate nodes, and can also return just the lexed
 * token stream. ParseConstraint gives ASTBuilder the lexer, the parser, the mxPathConstraint start
 * rule, a tree listener and a token describer, then projects the listener's Predicates out of the
 * result. XPathParseListener walks the parse tree in step with an ASTStack: each Enter call pushes
 * the rule's context, and the matching Exit call pops the nodes built beneath it and assembles one
 * node from them. Both events are also forwarded to a caller-supplied XPathBaseListener. Operator
 * and name rules push only under a condition, and Enter and Exit must test that same condition so
 * pushes and pops stay paired.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr4.Runtime;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility;
using static Zenranix.Modeler.Parsers.MxPathParser;

namespace Zenranix.Modeler.XPathConstraints
{
    public class XPathParser
    {
        /// <summary>
        /// Only lexes with MxPathLexer and runs no parser rule, so it yields tokens without
        /// building any tree.
        /// </summary>
        public static Utility.Expressions.ITextTokenStream ParseTokenStream(string text)
        {
            return ASTBuilder.ParseTokenStream(text, (src) => new MxPathLexer(src));
        }

        /// <summary>
        /// When no listener is passed, a fresh XPathBaseListener receives the forwarded callbacks.
        /// Select maps the finished XPathParseListener to its Predicates, which are filled in by
        /// ExitMxPathConstraint.
        /// </summary>
        public static ASTBuilder.ParseResult<List<XPathPredicate>> ParseConstraint(string constraint, XPathBaseListener? xpathListener = null)
        {
            return ASTBuilder.ParseIntoListener(
                    constraint,
                    (src) => new MxPathLexer(src),
                    (str) => new MxPathParser(str),
                    (parser) => parser.mxPathConstraint(),
                    new XPathParseListener(xpathListener ?? new XPathBaseListener()),
                    (parser) => new XPathTokenDescriber(parser))
                .Select(v => v.Predicates);
        }

        /// <summary>
        /// Table keyed by MxPathParser token type, giving each type a function from the parser to
        /// label strings plus a TokenCategory. Fixed yields constant labels. The two qualified-name
        /// token types instead look at the rule the parser is currently in.
        /// </summary>
        private class XPathTokenDescriber : TokenDescriberBase<MxPathParser>
        {
            public XPathTokenDescriber(MxPathParser parser) : base(parser, new Dictionary<int, (Func<MxPathParser, string[]>, TokenCategory)>()
            {
                { MxPathParser.IDENTIFIER, (Fixed("values"), TokenCategory.Values) },
                { MxPathParser.INTEGER, (Fixed("values"), TokenCategory.Values) },
                { MxPathParser.FLOAT, (Fixed("values"), TokenCategory.Values) },
                { MxPathParser.VARIABLE, (Fixed("variables"), TokenCategory.Expressions) },
                { MxPathParser.ID_IDENTIFIER, (Fixed("variables"), TokenCategory.Expressions) },
                { MxPathParser.QUALIFIED_NAME, (DetermineContextSpecificTokenName, TokenCategory.Expressions) },
                { MxPathParser.QUALIFIED_NAME_CALLABLE, (DetermineContextSpecificTokenName, TokenCategory.Expressions) },
                { MxPathParser.FUNCTION_NAME, (Fixed("functions"), TokenCategory.Expressions) },
                { MxPathParser.EMPTY_TERM, (Fixed("'empty'"), TokenCategory.Literals) },
                { MxPathParser.BOOLEAN, (Fixed("'true'", "'false'"), TokenCategory.Literals) },
                { MxPathParser.R_PAREN, (Fixed("parenthesis"), TokenCategory.Remainder) },
                { MxPathParser.LPAREN, (Fixed("parenthesis"), TokenCategory.Remainder) },
                { MxPathParser.LSQBR, (Fixed("square brackets"), TokenCategory.Remainder) },
                { MxPathParser.RSQBR, (Fixed("square brackets"), TokenCategory.Remainder) },
                { MxPathParser.EOF, (Fixed("<end of expression>"), TokenCategory.Remainder) },
            })
            {
            }

            /// <summary>
            /// Picks labels from parser.RuleContext. Inside a pathPart, or an entity path that
            /// already has its separator, a name is an attribute or association. An entity path
            /// without the separator, or an association path, expects an entity. Any other context
            /// adds functions to attributes and associations. The two EntityPathContext arms differ
            /// only in the separator test, so their guards must stay mutually exclusive.
            /// </summary>
            private static string[] DetermineContextSpecificTokenName(MxPathParser parser)
            {
                var ctx = parser.RuleContext;
                return ctx switch
                {
                    PathPartContext => ["attributes", "associations"],
                    EntityPathContext entity when ParserUtils.IsValidNode(entity.PATH_SEPARATOR()) => ["attributes", "associations"],
                    // Association should mean trailing '/' should fail this case
                    EntityPathContext entity when !ParserUtils.IsValidNode(entity.PATH_SEPARATOR()) => ["entities"],
                    AssociationPathContext => ["entities"],
                    _ => ["attributes", "associations", "functions"],
                };
            }

        }

        /// <summary>
        /// Mirrors each grammar rule with an Enter/Exit pair. Exit methods read children from the
        /// popped stack item by type (GetChild, GetChildren), so the node types built by child
        /// rules decide what a parent can find.
        /// </summary>
        private class XPathParseListener : MxPathBaseListener
        {
            public List<XPathPredicate> Predicates { get; private set; } = null!;  // This is set by ExitMxPathConstraint, after the full parse tree has been visited

            private readonly XPathBaseListener xpathListener;
            /// <summary>
            /// The callback takes a context and a node and applies the context's source range to
            /// the node through ParserUtils.ApplyRange.
            /// </summary>
            private readonly ASTStack ast = new((context, node) => ParserUtils.ApplyRange(context, node));

            public XPathParseListener(XPathBaseListener xpathListener)
            {
                this.xpathListener = xpathListener;
            }

            public override void EnterMxPathConstraint(MxPathConstraintContext context) => ast.EnterItem(context, xpathListener.EnterMxPathConstraint);
            public override void ExitMxPathConstraint(MxPathConstraintContext context)
            {
                // The local shadows the field. It is the root item popped for the whole
                // constraint, whose XPathPredicate children become the result.
                var ast = this.ast.ExitItem(context);
                Predicates = ast.GetChildren<XPathPredicate>();
                xpathListener.ExitMxPathConstraint(context, Predicates);
            }

            public override void EnterPredicate(PredicateContext context) => ast.EnterItem(context, xpathListener.EnterPredicate);
            /// <summary>
            /// The first lambda is a test: an XPathPredicate is built only when the popped item
            /// holds at least one Expr child, and that first Expr becomes its body.
            /// </summary>
            public override void ExitPredicate(PredicateContext context) => ast.ExitItem<PredicateContext, XPathPredicate>(
                context,
                result => result.GetChildren<Expr>().Any(),
                result => new XPathPredicate(result.GetChild<Expr>()),
                xpathListener.ExitPredicate
            );

            public override void EnterPath(PathContext context) => ast.EnterItem(context, xpathListener.EnterPath);
            /// <summary>
            /// Wraps the single XPathStep child in a LocationPath.
            /// </summary>
            public override void ExitPath(PathContext context) => ast.ExitItem<PathContext, LocationPath>(
                context,
                result => new LocationPath(result.GetChild<XPathStep>()),
                xpathListener.ExitPath
            );

            public override void EnterAttribute(AttributeContext context) => ast.EnterItem(context, xpathListener.EnterAttribute);
            /// <summary>
            /// The step comes straight from the IDENTIFIER token, so any popped children are
            /// ignored.
            /// </summary>
            public override void ExitAttribute(AttributeContext context) => ast.ExitItem<AttributeContext, AttributeStep>(
                context,
                _ => new AttributeStep(AntlrToken.From(context.IDENTIFIER().Symbol)),
                xpathListener.ExitAttribute
            );

            /// <summary>
            /// Pushed only when QUALIFIED_NAME is a valid node. ExitAssociationPath repeats the
            /// same test so an unpushed context is never popped.
            /// </summary>
            public override void EnterAssociationPath(AssociationPathContext context) => ast.EnterItem(ParserUtils.IsValidNode(context.QUALIFIED_NAME()), context, xpathListener.EnterAssociationPath);
            /// <summary>
            /// Combines the association name token with an optional predicate child and an optional
            /// EntityStep child found in the popped item.
            /// </summary>
            public override void ExitAssociationPath(AssociationPathContext context) => ast.ExitItem<AssociationPathContext, AssociationStep>(
                ParserUtils.IsValidNode(context.QUALIFIED_NAME()),
                context,
                result => new AssociationStep(
                    AntlrToken.From(context.QUALIFIED_NAME().Symbol),
                    result.GetChild<XPathPredicate>(),
                    result.GetChild<EntityStep>()
                ),
                xpathListener.ExitAssociationPath
            );

            /// <summary>
            /// Forwards to xpathListener.EnterEntity. The QUALIFIED_NAME test is shared with
            /// ExitEntityPath to keep the stack balanced.
            /// </summary>
            public override void EnterEntityPath(EntityPathContext context) => ast.EnterItem(ParserUtils.IsValidNode(context.QUALIFIED_NAME()), context, xpathListener.EnterEntity);
            public override void ExitEntityPath(EntityPathContext context) => ast.ExitItem<EntityPathContext, EntityStep>(
                ParserUtils.IsValidNode(context.QUALIFIED_NAME()),
                context,
                result =>
                {
                    // The filter skips XPathPredicate children, so the entity's own predicates are
                    // never taken as its expression. Each lookup runs only when the grammar
                    // actually matched that part.
                    var expr = ParserUtils.IsValidNode(context.expr()) ? result.GetChild<Expr>(e => e is not XPathPredicate) : null;
                    var pathPart = ParserUtils.IsValidNode(context.pathPart()) ? result.GetChild<XPathStep>() : null;
                    // An expression wins over a path part. When neither was matched, pathPart is
                    // null and the second constructor receives null.
                    if (expr != null)
                    {
                        return new EntityStep(
                            AntlrToken.From(context.QUALIFIED_NAME().Symbol),
                            result.GetChildren<XPathPredicate>(),
                            expr
                        );
                    }
                    else
                    {
                        return new EntityStep(
                            AntlrToken.From(context.QUALIFIED_NAME().Symbol),
                            result.GetChildren<XPathPredicate>(),
                            pathPart
                        );
                    }
                },
                xpathListener.ExitEntity
            );

            public override void EnterIdExpr(IdExprContext context) => ast.EnterItem(context, xpathListener.EnterIdExpr);
            /// <summary>
            /// The inner AttributeStep gets this context's range directly, since it is never pushed
            /// as an item of its own.
            /// </summary>
            public override void ExitIdExpr(IdExprContext context) => ast.ExitItem<IdExprContext, LocationPath>(
                context,
                _ => new LocationPath(ParserUtils.ApplyRange(context, new AttributeStep(AntlrToken.From(context.ID_IDENTIFIER().Symbol)))),
                xpathListener.ExitIdExpr
            );

            /// <summary>
            /// Pushes only when the rule matched at least one operator. A chain with a single
            /// operand therefore adds no item. Both operators and operands are forwarded to the
            /// listener.
            /// </summary>
            private void EnterSequenceExpr(
                ParserRuleContext context,
                Antlr4.Runtime.Tree.IParseTree[] ops,
                Antlr4.Runtime.Tree.IParseTree[] expressions
            ) => ast.EnterItem(ops.Any(), context, _ =>
                xpathListener.EnterSequenceExpr(context, ops, expressions)
            );

            /// <summary>
            /// Left-folds the operands into nested FunctionCallExpr nodes named by operator text.
            /// For "a or b or c", ops is [or, or], arguments is [a, b, c], and wraps is [(or, b),
            /// (or, c)], which gives or(or(a, b), c). Each new call's range runs from the first
            /// argument's context to the current argument's context.
            /// </summary>
            private void ExitSequenceExpr(ParserRuleContext context, Antlr4.Runtime.Tree.IParseTree[] ops) => ast.ExitItem<ParserRuleContext, Expr>(
                ops.Any(),
                context,
                result =>
                {
                    // Each entry pairs a context (Item1, used as a range bound) with its Expr
                    // (Item2).
                    var arguments = result.GetChildrenWithContext<Expr>();
                    // Operator i is paired with argument i+1. Zip stops at the shorter list, so
                    // extra operators without operands are dropped.
                    var wraps = ops.Select(op => op.GetText()).Zip(arguments.Skip(1), (op, argument) => (op, argument)).ToList();

                    // Operators were matched but no operand expression was built, so this yields a
                    // call named by the first operator with no arguments.
                    if (!arguments.Any())
                    {
                        return new FunctionCallExpr(ops.First().GetText(), []);
                    }

                    // Exactly one operand exists, so it becomes a one-argument call to the first
                    // operator.
                    if (!wraps.Any())
                    {
                        return new FunctionCallExpr(ops.First().GetText(), [arguments.First().Item2]);
                    }

                    return wraps.Aggregate(
                        arguments.First().Item2,
                        (acc, arg) =>
                        {
                            return ParserUtils.AddRange(
                                new FunctionCallExpr(
                                    arg.Item1,
                                    [
                            acc,
                            arg.Item2.Item2
                                    ]),
                                acc,
                                arguments.First().Item1,
                                arg.Item2.Item1
                            );
                        }
                    );
                },
                xpathListener.ExitSequenceExpr
            );

            /// <summary>
            /// Pushed only when the rule matched an operator token. Equality and relational rules
            /// use this path, so "a = b" becomes one two-argument call rather than a fold.
            /// </summary>
            private void EnterBinaryExpr(ParserRuleContext context, Antlr4.Runtime.IToken? op, ParserRuleContext[] children) => ast.EnterItem(op != null, context, _ =>
                xpathListener.EnterBinaryExpr(context, op!, children)
            );

            /// <summary>
            /// Uses the same op != null test as EnterBinaryExpr. The call is named by the operator
            /// text and takes every Expr child in order.
            /// </summary>
            private void ExitBinaryExpr(ParserRuleContext context, Antlr4.Runtime.IToken? op) => ast.ExitItem<ParserRuleContext, FunctionCallExpr>(
                op != null,
                context,
                result => new FunctionCallExpr(op?.Text ?? "", [.. result.GetChildren<Expr>()]),
                xpathListener.ExitBinaryExpr
            );

            private void EnterLiteralExpr(LiteralExprContext context) => ast.EnterItem(context, xpathListener.EnterLiteralExpr);
            /// <summary>
            /// The value comes only from getValue applied to the terminal node, so popped children
            /// are not used.
            /// </summary>
            private void ExitLiteralExpr(
                LiteralExprContext context,
                Antlr4.Runtime.Tree.ITerminalNode node,
                Func<Antlr4.Runtime.Tree.ITerminalNode, object?> getValue
            ) => ast.ExitItem<LiteralExprContext, LiteralExpr>(
                context,
                _ => new LiteralExpr(getValue(node)),
                xpathListener.ExitLiteralExpr
            );

            /// <summary>
            /// OR and AND chains share the folding path, with operands taken from the next-tighter
            /// rule.
            /// </summary>
            public override void EnterOrExpr(OrExprContext context) => EnterSequenceExpr(context, [.. context.OR()], [.. context.andExpr()]);
            public override void ExitOrExpr(OrExprContext context) => ExitSequenceExpr(context, [.. context.OR()]);

            public override void EnterAndExpr(AndExprContext context) => EnterSequenceExpr(context, [.. context.AND()], [.. context.equalityExpr()]);
            public override void ExitAndExpr(AndExprContext context) => ExitSequenceExpr(context, [.. context.AND()]);

            public override void EnterEqualityExpr(EqualityExprContext context) => EnterBinaryExpr(context, context.op, [.. context.relationalExpr()]);
            public override void ExitEqualityExpr(EqualityExprContext context) => ExitBinaryExpr(context, context.op);

            public override void EnterRelationalExpr(RelationalExprContext context) => EnterBinaryExpr(context, context.op, [.. context.additiveExpr()]);
            public override void ExitRelationalExpr(RelationalExprContext context) => ExitBinaryExpr(context, context.op);

            /// <summary>
            /// Additive and multiplicative operators are subrule contexts, so their GetText
            /// supplies the function name.
            /// </summary>
            public override void EnterAdditiveExpr(AdditiveExprContext context) => EnterSequenceExpr(context, [.. context.additiveExprOp()], [.. context.multiplicativeExpr()]);
            public override void ExitAdditiveExpr(AdditiveExprContext context) => ExitSequenceExpr(context, [.. context.additiveExprOp()]);

            public override void EnterMultiplicativeExpr(MultiplicativeExprContext context) => EnterSequenceExpr(context, [.. context.multiplicativeExprOp()], [.. context.unaryExpr()]);
            public override void ExitMultiplicativeExpr(MultiplicativeExprContext context) => ExitSequenceExpr(context, [.. context.multiplicativeExprOp()]);

            /// <summary>
            /// Pushed only when a MINUS token is present. Exit builds FunctionCallExpr "-" over the
            /// Expr children.
            /// </summary>
            public override void EnterUnaryExpr(UnaryExprContext context) => ast.EnterItem(context.MINUS() != null, context, xpathListener.EnterUnaryExpr);
            public override void ExitUnaryExpr(UnaryExprContext context) => ast.ExitItem<UnaryExprContext, FunctionCallExpr>(
                ParserUtils.IsValidNode(context.MINUS()),
                context,
                result => new FunctionCallExpr("-", [.. result.GetChildren<Expr>()]),
                xpathListener.ExitUnaryExpr
            );

            public override void EnterLiteralBoolean(LiteralBooleanContext context) => EnterLiteralExpr(context);
            /// <summary>
            /// bool.Parse ignores case and throws FormatException for any text other than true or
            /// false.
            /// </summary>
            public override void ExitLiteralBoolean(LiteralBooleanContext context) => ExitLiteralExpr(context, context.BOOLEAN(), n => bool.Parse(n.GetText()));

            public override void EnterLiteralEmpty(LiteralEmptyContext context) => EnterLiteralExpr(context);
            /// <summary>
            /// Both the empty term and NULL produce a LiteralExpr with a null value. Only the
            /// context type passed to the listener tells them apart.
            /// </summary>
            public override void ExitLiteralEmpty(LiteralEmptyContext context) => ExitLiteralExpr(context, context.EMPTY_TERM(), _ => null);

            public override void EnterLiteralNull(LiteralNullContext context) => EnterLiteralExpr(context);
            public override void ExitLiteralNull(LiteralNullContext context) => ExitLiteralExpr(context, context.NULL(), _ => null);

            public override void EnterLiteralInteger(LiteralIntegerContext context) => EnterLiteralExpr(context);
            /// <summary>
            /// long.Parse throws OverflowException outside roughly ±9.22e18. Handling of that throw
            /// is left to ParserUtils.ParseChecked.
            /// </summary>
            public override void ExitLiteralInteger(LiteralIntegerContext context) => ExitLiteralExpr(context, context.INTEGER(), n => ParserUtils.ParseChecked(n, long.Parse));

            public override void EnterLiteralFloat(LiteralFloatContext context) => EnterLiteralExpr(context);
            /// <summary>
            /// Parses with DoubleUtil.InvariantNumberFormatInfo rather than the current culture's
            /// number format.
            /// </summary>
            public override void ExitLiteralFloat(LiteralFloatContext context) => ExitLiteralExpr(context, context.FLOAT(), n => ParserUtils.ParseChecked(n, v => double.Parse(v, DoubleUtil.InvariantNumberFormatInfo)));

            public override void EnterLiteralString(LiteralStringContext context) => EnterLiteralExpr(context);
            /// <summary>
            /// The literal's value is the token wrapped by AntlrToken.From, not a plain string.
            /// </summary>
            public override void ExitLiteralString(LiteralStringContext context) => ExitLiteralExpr(context, context.STRING(), n => AntlrToken.From(n.Symbol));

            public override void EnterDoubleQuotedStringExpr(DoubleQuotedStringExprContext context) => ast.EnterItem(context, xpathListener.EnterDoubleQuotedStringExpr);
            public override void ExitDoubleQuotedStringExpr(DoubleQuotedStringExprContext context) => ast.ExitItem<DoubleQuotedStringExprContext, LiteralExpr>(
                context,
                _ => new LiteralExpr(AntlrToken.From(context.DOUBLE_QUOTED_STRING().Symbol)),
                xpathListener.ExitDoubleQuotedStringExpr
            );

            public override void EnterFunctionCall(FunctionCallContext context) => ast.EnterItem(context, xpathListener.EnterFunctionCall);
            /// <summary>
            /// The name is the raw text of functionCallNameHook, and the arguments are all Expr
            /// children in order.
            /// </summary>
            public override void ExitFunctionCall(FunctionCallContext context) => ast.ExitItem<FunctionCallContext, FunctionCallExpr>(
                context,
                result => new FunctionCallExpr(context.functionCallNameHook().GetText(), [.. result.GetChildren<Expr>()]),
                xpathListener.ExitFunctionCall
            );

            public override void EnterVariableReference(VariableReferenceContext context) => ast.EnterItem(context, xpathListener.EnterVariableReference);
            public override void ExitVariableReference(VariableReferenceContext context) => ast.ExitItem<VariableReferenceContext, VariableExpr>(
                context,
                result =>
                {
                    // The member step after the variable is optional and may be null.
                    var child = result.GetChild<XPathStep>();

                    // Only an AssociationStep is flagged as a variable member. Any other step, or
                    // null, is passed into VariableExpr unchanged.
                    if (child is AssociationStep step)
                    {
                        step.IsVariableMember = true;
                    }

                    return new VariableExpr(AntlrToken.From(context.VARIABLE().Symbol), child);
                },
                xpathListener.ExitVariableReference
            );
        }
    }
}
