/*
 * Defines the hooks an observer of OQL parsing can override. Each grammar rule has an Enter
 * method, which receives only the parse-tree context, and an Exit method, which also receives the
 * AST node produced for that rule. Every method is virtual with an empty body, so a subclass
 * overrides only the hooks it needs and the rest do nothing. ParseOqlQuery hands an instance of
 * this class to the OqlParserListener it constructs, or a fresh one of this base type when the
 * caller passes null.
 */
using Antlr4.Runtime.Misc;
using Zenranix.Modeler.Oql.Ast;


namespace Zenranix.Modeler.Oql.Parser
{
    /// <summary>
    /// The class is concrete, so it serves directly as the do-nothing default; overrides need not
    /// call the base methods because these contain no logic.
    /// </summary>
    public class OqlBaseListener
    {
        public virtual void EnterOqlQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.OqlQueryContext context)
        {
        }

        /// <summary>
        /// Both the outermost rule and the union rule deliver a UnionQuery, which is the same AST
        /// type that ParseOqlQuery reports in its result.
        /// </summary>
        public virtual void ExitOqlQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.OqlQueryContext context, UnionQuery query)
        {
        }

        public virtual void EnterUnionQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.UnionQueryContext context)
        {
        }

        public virtual void ExitUnionQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.UnionQueryContext context, UnionQuery query)
        {
        }

        public virtual void EnterFirstSelectQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.FirstSelectQueryContext context)
        {
        }

        /// <summary>
        /// ExitFirstSelectQuery and ExitSelectQuery both deliver a SelectQuery. The separate hooks
        /// let an override tell the two grammar rules apart even though their node type is the
        /// same.
        /// </summary>
        public virtual void ExitFirstSelectQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.FirstSelectQueryContext context, SelectQuery query)
        {
        }

        public virtual void EnterSelectQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectQueryContext context)
        {
        }

        public virtual void ExitSelectQuery(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectQueryContext context, SelectQuery query)
        {
        }

        public virtual void EnterTableExpression(Zenranix.Modeler.Parsers.OQLGrammarParser.TableExpressionContext context)
        {
        }

        /// <summary>
        /// This hook receives a SelectQuery, the same type used for a whole select, rather than a
        /// dedicated table-expression type.
        /// </summary>
        public virtual void ExitTableExpression(Zenranix.Modeler.Parsers.OQLGrammarParser.TableExpressionContext context, SelectQuery partialSelectQuery)
        {
        }

        public virtual void EnterWhereClause(Zenranix.Modeler.Parsers.OQLGrammarParser.WhereClauseContext context)
        {
        }

        /// <summary>
        /// The clause hooks for where, group by, having, select, from and order by each pass a node
        /// of the matching clause type, so overrides can work with it without casting.
        /// </summary>
        public virtual void ExitWhereClause(Zenranix.Modeler.Parsers.OQLGrammarParser.WhereClauseContext context, WhereClause whereClause)
        {
        }

        public virtual void EnterGroupByClause(Zenranix.Modeler.Parsers.OQLGrammarParser.GroupByClauseContext context)
        {
        }

        public virtual void ExitGroupByClause(Zenranix.Modeler.Parsers.OQLGrammarParser.GroupByClauseContext context, GroupByClause groupByClause)
        {
        }

        public virtual void EnterHavingClause(Zenranix.Modeler.Parsers.OQLGrammarParser.HavingClauseContext context)
        {
        }

        public virtual void ExitHavingClause(Zenranix.Modeler.Parsers.OQLGrammarParser.HavingClauseContext context, HavingClause havingClause)
        {
        }

        public virtual void EnterSelectClause(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectClauseContext context)
        {
        }

        public virtual void ExitSelectClause(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectClauseContext context, SelectClause selectClause)
        {
        }

        public virtual void EnterSelectColumn(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectColumnContext context)
        {
        }

        /// <summary>
        /// The select-column, from-element, join and order-by-element hooks likewise pass their own
        /// typed element nodes.
        /// </summary>
        public virtual void ExitSelectColumn(Zenranix.Modeler.Parsers.OQLGrammarParser.SelectColumnContext context, SelectColumn selectColumn)
        {
        }

        public virtual void EnterFromClause(Zenranix.Modeler.Parsers.OQLGrammarParser.FromClauseContext context)
        {
        }

        public virtual void ExitFromClause(Zenranix.Modeler.Parsers.OQLGrammarParser.FromClauseContext context, FromClause fromClause)
        {
        }

        public virtual void EnterFromElement(Zenranix.Modeler.Parsers.OQLGrammarParser.FromElementContext context)
        {
        }

        public virtual void ExitFromElement(Zenranix.Modeler.Parsers.OQLGrammarParser.FromElementContext context, FromElement fromElement)
        {
        }

        public virtual void EnterJoin(Zenranix.Modeler.Parsers.OQLGrammarParser.JoinContext context)
        {
        }

        public virtual void ExitJoin(Zenranix.Modeler.Parsers.OQLGrammarParser.JoinContext context, JoinElement joinElement)
        {
        }

        public virtual void EnterJoinOnCondition(Zenranix.Modeler.Parsers.OQLGrammarParser.JoinOnConditionContext context)
        {
        }

        /// <summary>
        /// Unlike the clause hooks, the ON condition arrives as a plain Expr, so an override must
        /// check its runtime type to learn what kind of condition it holds.
        /// </summary>
        public virtual void ExitJoinOnCondition(Zenranix.Modeler.Parsers.OQLGrammarParser.JoinOnConditionContext context, Expr conditionExpression)
        {
        }

        public virtual void EnterOrderByClause(Zenranix.Modeler.Parsers.OQLGrammarParser.OrderByClauseContext context)
        {
        }

        public virtual void ExitOrderByClause(Zenranix.Modeler.Parsers.OQLGrammarParser.OrderByClauseContext context, OrderByClause orderByClause)
        {
        }

        public virtual void EnterOrderByElement(Zenranix.Modeler.Parsers.OQLGrammarParser.OrderByElementContext context)
        {
        }

        public virtual void ExitOrderByElement(Zenranix.Modeler.Parsers.OQLGrammarParser.OrderByElementContext context, OrderByElement orderByElement)
        {
        }

        public virtual void EnterNotExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.NotExprContext context)
        {
        }

        /// <summary>
        /// NOT is reported through the general UnaryExpr type rather than a NOT-specific class.
        /// </summary>
        public virtual void ExitNotExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.NotExprContext context, UnaryExpr unaryExpr)
        {
        }

        public virtual void EnterPredicateExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.PredicateExprContext context)
        {
        }

        /// <summary>
        /// The predicate hook passes a plain Expr, so the node may be any Expr subtype.
        /// </summary>
        public virtual void ExitPredicateExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.PredicateExprContext context, Expr predicateExpr)
        {
        }

        public virtual void EnterLikeClause(Zenranix.Modeler.Parsers.OQLGrammarParser.LikeClauseContext context)
        {
        }

        /// <summary>
        /// The LIKE, IN, IS NULL and EXISTS hooks each pass a dedicated node type for their
        /// construct.
        /// </summary>
        public virtual void ExitLikeClause(Zenranix.Modeler.Parsers.OQLGrammarParser.LikeClauseContext context, LikeExpr likeExpr)
        {
        }

        public virtual void EnterInClause(Zenranix.Modeler.Parsers.OQLGrammarParser.InClauseContext context)
        {
        }

        public virtual void ExitInClause(Zenranix.Modeler.Parsers.OQLGrammarParser.InClauseContext context, InExpr inExpr)
        {
        }

        public virtual void EnterIsNullClause(Zenranix.Modeler.Parsers.OQLGrammarParser.IsNullClauseContext context)
        {
        }

        public virtual void ExitIsNullClause(Zenranix.Modeler.Parsers.OQLGrammarParser.IsNullClauseContext context, IsNullExpr isNullExpr)
        {
        }

        public virtual void EnterExistsExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.ExistsExprContext context)
        {
        }

        public virtual void ExitExistsExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.ExistsExprContext context, ExistsExpr existsExpr)
        {
        }

        public virtual void EnterComparisonExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.ComparisonExprContext context)
        {
        }

        /// <summary>
        /// Comparisons are delivered as a BinaryExpr.
        /// </summary>
        public virtual void ExitComparisonExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.ComparisonExprContext context, BinaryExpr expr)
        {
        }

        public virtual void EnterLhsArithmeticExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.LhsArithmeticExprContext context)
        {
        }

        /// <summary>
        /// The left-hand arithmetic, unary and primary hooks all pass a plain Expr, so the concrete
        /// subtype can vary from call to call.
        /// </summary>
        public virtual void ExitLhsArithmeticExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.LhsArithmeticExprContext context, Expr expr)
        {
        }

        public virtual void EnterUnaryExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.UnaryExprContext context)
        {
        }

        public virtual void ExitUnaryExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.UnaryExprContext context, Expr expr)
        {
        }

        public virtual void EnterPrimaryExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.PrimaryExprContext context)
        {
        }

        public virtual void ExitPrimaryExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.PrimaryExprContext context, Expr expr)
        {
        }

        public virtual void EnterLiteralExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.LiteralExprContext context)
        {
        }

        public virtual void ExitLiteralExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.LiteralExprContext context, LiteralExpr literalExpr)
        {
        }

        public virtual void EnterVariableExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.VariableExprContext context)
        {
        }

        public virtual void ExitVariableExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.VariableExprContext context, VariableExpr variableExpr)
        {
        }

        public virtual void EnterBooleanExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.BooleanExprContext context)
        {
        }

        /// <summary>
        /// Boolean literals have their own grammar hooks but produce the same LiteralExpr type that
        /// ExitLiteralExpr receives.
        /// </summary>
        public virtual void ExitBooleanExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.BooleanExprContext context, LiteralExpr literalExpr)
        {
        }

        public virtual void EnterAggregateColumn(Zenranix.Modeler.Parsers.OQLGrammarParser.AggregateColumnContext context)
        {
        }

        /// <summary>
        /// Aggregate columns are delivered as an AggregateExpr, not as a SelectColumn.
        /// </summary>
        public virtual void ExitAggregateColumn(Zenranix.Modeler.Parsers.OQLGrammarParser.AggregateColumnContext context, AggregateExpr aggregateExpr)
        {
        }

        public virtual void EnterCastExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.CastExprContext context)
        {
        }

        public virtual void ExitCastExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.CastExprContext context, CastExpr castExpr)
        {
        }

        public virtual void EnterDatePartExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.DatePartExprContext context)
        {
        }

        public virtual void ExitDatePartExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.DatePartExprContext context, DatePartExpr datePartExpr)
        {
        }

        public virtual void EnterDateDiffExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.DateDiffExprContext context)
        {
        }

        public virtual void ExitDateDiffExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.DateDiffExprContext context, DateDiffExpr dateDiffExpr)
        {
        }

        public virtual void EnterDatePartType(Zenranix.Modeler.Parsers.OQLGrammarParser.DatePartTypeContext context)
        {
        }

        /// <summary>
        /// The date-part keyword is passed as a DatePartTypeParserNode, a type distinct from the
        /// DatePartExpr given to ExitDatePartExpr.
        /// </summary>
        public virtual void ExitDatePartType(Zenranix.Modeler.Parsers.OQLGrammarParser.DatePartTypeContext context, DatePartTypeParserNode datePartType)
        {
        }

        public virtual void EnterGenericFunctionCall(Zenranix.Modeler.Parsers.OQLGrammarParser.GenericFunctionCallContext context)
        {
        }

        /// <summary>
        /// Generic function calls arrive as a plain Expr, unlike the cast, date-part and date-diff
        /// hooks, which have dedicated types.
        /// </summary>
        public virtual void ExitGenericFunctionCall(Zenranix.Modeler.Parsers.OQLGrammarParser.GenericFunctionCallContext context, Expr expr)
        {
        }

        public virtual void EnterCaseExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.CaseExprContext context)
        {
        }

        public virtual void ExitCaseExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.CaseExprContext context, CaseExpr caseExpr)
        {
        }

        public virtual void EnterSwitchExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.SwitchExprContext context)
        {
        }

        /// <summary>
        /// A switch expression is passed as a plain Expr, whereas a case expression arrives as a
        /// CaseExpr.
        /// </summary>
        public virtual void ExitSwitchExpr(Zenranix.Modeler.Parsers.OQLGrammarParser.SwitchExprContext context, Expr switchExpr)
        {
        }

        public virtual void EnterPathIdentifier(Zenranix.Modeler.Parsers.OQLGrammarParser.PathIdentifierContext context)
        {
        }

        public virtual void ExitPathIdentifier(Zenranix.Modeler.Parsers.OQLGrammarParser.PathIdentifierContext context, PathIdentifier pathIdentifier)
        {
        }

#pragma warning disable CC0058 // Remove unused parameter
        public virtual void EnterSequenceExpr(Antlr4.Runtime.ParserRuleContext context, Antlr4.Runtime.Tree.IParseTree[] ops, Antlr4.Runtime.Tree.IParseTree[] expressions)
        {
        }
#pragma warning restore CC0058

        /// <summary>
        /// The combined result of the sequence is passed as a plain Expr, with the same untyped
        /// context as EnterSequenceExpr.
        /// </summary>
        public virtual void ExitSequenceExpr(Antlr4.Runtime.ParserRuleContext context, Expr result)
        {
        }
    }
}
