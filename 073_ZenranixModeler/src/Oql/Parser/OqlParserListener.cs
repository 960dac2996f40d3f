/*
 * Builds the OQL syntax tree from an ANTLR parse tree while a tree walker calls this listener's
 * enter and exit hooks. Each Enter hook opens an item for its rule context on the shared ASTStack,
 * and the matching Exit hook closes it. Most Exit hooks pass a check on the nodes collected from
 * the rule's children and a builder that combines those nodes into one node for the parent rule to
 * collect. Every hook also hands the wrapped OqlBaseListener's matching method to the stack. Rules
 * that only sometimes add structure, such as operator chains with a single operand, pass a flag
 * that decides whether they get their own item. Once the outermost query rule exits, the finished
 * UnionQuery is read from Query.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenranix.Modeler.Oql.Ast;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace Zenranix.Modeler.Oql.Parser
{
    /// <summary>
    /// The stack and Query hold the state of one tree walk, and Query is only meaningful once the
    /// walk has reached ExitOqlQuery.
    /// </summary>
    internal class OqlParserListener : OQLGrammarParserBaseListener
    {
        /// <summary>
        /// Holds the items that Enter hooks open. Each Exit hook closes the item for its own
        /// context, so enter and exit calls must stay paired in tree order.
        /// </summary>
        private readonly ASTStack ast;
        /// <summary>
        /// Receives the matching Enter and Exit call for every rule this class handles. The call is
        /// routed through the stack, together with the built node on exit.
        /// </summary>
        private OqlBaseListener listener;

        public OqlParserListener(OqlBaseListener oqlListener)
        {
            this.listener = oqlListener;
            // The callback given to the stack applies a rule context's source range to a parsed
            // node, which is how built nodes carry their text positions.
            this.ast = new ASTStack((ParserRuleContext context, IParsedNode node) => context.ApplyRange(node));
        }

        /// <summary>
        /// Stays null until ExitOqlQuery runs, and is also null if the closed root item holds no
        /// UnionQuery child.
        /// </summary>
        public UnionQuery Query { get; private set; }

        public override void EnterOqlQuery(OQLGrammarParser.OqlQueryContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterOqlQuery);
        }

        public override void ExitOqlQuery(OQLGrammarParser.OqlQueryContext context)
        {
            // The root exit passes no check or builder. Its result is read directly for the union
            // query that ExitUnionQuery built beneath it.
            var result = this.ast.ExitItem(context);
            this.Query = result.GetChild<UnionQuery>();
            this.listener.ExitOqlQuery(context, this.Query);
        }

        public override void EnterUnionQuery(OQLGrammarParser.UnionQueryContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterUnionQuery);
        }

        public override void ExitUnionQuery(OQLGrammarParser.UnionQueryContext context)
        {
            // The check only requires that at least one syntax node was collected. ORDER BY, LIMIT
            // and OFFSET go to the UnionQuery constructor, so they are attached to the union
            // rather than to any single SELECT.
            this.ast.ExitItem(context,
                (result) => result.GetChildren<OqlAstNode>().Any(),
                (result) =>
                {
                    // The expression reads as ((!x) ?? true) ? null : parse. With no OFFSET clause
                    // the null-conditional yields null and ?? true gives true. With a clause whose
                    // number token is invalid the negation is true. In both cases offset stays
                    // null, and only a valid number is parsed, e.g. OFFSET 20 gives 20.
                    var offset = !context.offsetClause()?.NATURAL().IsValidNode() ?? true
                        ? (int?)null
                        : context.offsetClause().NATURAL().ParseChecked(int.Parse);

                    // LIMIT follows the same rule: LIMIT 10 gives 10, and a missing clause or
                    // missing number gives null.
                    var limit = !context.limitClause()?.NATURAL().IsValidNode() ?? true
                        ? (int?)null
                        : context.limitClause().NATURAL().ParseChecked(int.Parse);

                    // The OrderByClause child is only looked up when the grammar's orderByClause
                    // context is itself valid.
                    var orderBy = context.orderByClause().IsValidNode()
                        ? result.GetChild<OrderByClause>()
                        : null;

                    // SelectQuery children are kept in the order the stack returns them, one for
                    // each SELECT in the union.
                    return new UnionQuery(result.GetChildren<SelectQuery>().ToList(), orderBy, limit, offset);
                },
                this.listener.ExitUnionQuery);
        }

        public override void EnterFirstSelectQuery(OQLGrammarParser.FirstSelectQueryContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterFirstSelectQuery);
        }

        public override void ExitFirstSelectQuery(OQLGrammarParser.FirstSelectQueryContext context)
        {
            // Passes the SelectQuery through unchanged, so the first SELECT of a union reaches
            // ExitUnionQuery as the same node type as later ones.
            this.ast.ExitItem(context,
                (result) => result.GetChild<SelectQuery>() != null,
                (result) => result.GetChild<SelectQuery>(),
                this.listener.ExitFirstSelectQuery);
        }

        public override void EnterSelectQuery(OQLGrammarParser.SelectQueryContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterSelectQuery);
        }

        public override void ExitSelectQuery(OQLGrammarParser.SelectQueryContext context)
        {
            // Both parts are required: the SelectClause from this rule and the SelectQuery that
            // ExitTableExpression built with no select clause.
            this.ast.ExitItem(context,
                (result) => result.GetChild<SelectClause>() != null && result.GetChild<SelectQuery>() != null,
                (result) =>
                {
                    var selectClause = result.GetChild<SelectClause>();
                    var query = result.GetChild<SelectQuery>();

                    // Clone adds the select clause to the FROM/WHERE/GROUP BY query, producing the
                    // complete SELECT node.
                    return query.Clone(selectClause);
                },
                this.listener.ExitSelectQuery);
        }

        public override void EnterTableExpression(OQLGrammarParser.TableExpressionContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterTableExpression);
        }

        public override void ExitTableExpression(OQLGrammarParser.TableExpressionContext context)
        {
            // FROM is always required. WHERE and GROUP BY are required only when the grammar
            // matched their contexts, so "FROM t WHERE" with no condition fails the check: the
            // where context exists but no WhereClause was built.
            this.ast.ExitItem(context,
                (result) => result.GetChild<FromClause>() != null
                    && (context.whereClause() == null || result.GetChild<WhereClause>() != null)
                    && (context.groupByClause() == null || result.GetChild<GroupByClause>() != null),
                (result) =>
                {
                    var fromClause = result.GetChild<FromClause>();
                    var whereClause = result.GetChild<WhereClause>();
                    var groupByClause = result.GetChild<GroupByClause>();

                    // The select part is deliberately left null here, because ExitSelectQuery
                    // supplies it afterwards through Clone.
                    return new SelectQuery(select: null, fromClause, whereClause, groupByClause);
                },
                this.listener.ExitTableExpression);
        }

        public override void EnterWhereClause(OQLGrammarParser.WhereClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterWhereClause);
        }

        public override void ExitWhereClause(OQLGrammarParser.WhereClauseContext context)
        {
            // A WHERE clause needs its condition; the first Expr child becomes it.
            this.ast.ExitItem(context,
                (result) => result.GetChild<Expr>() != null,
                (result) => new WhereClause(result.GetChild<Expr>()),
                this.listener.ExitWhereClause);
        }

        public override void EnterGroupByClause(OQLGrammarParser.GroupByClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterGroupByClause);
        }

        public override void ExitGroupByClause(OQLGrammarParser.GroupByClauseContext context)
        {
            // No check is made, so a GROUP BY becomes a clause over whatever Expr children were
            // collected, possibly none. The HAVING node is included if one was built.
            this.ast.ExitItem(context,
                (result) => new GroupByClause(result.GetChildren<Expr>(), result.GetChild<HavingClause>()),
                this.listener.ExitGroupByClause);
        }

        public override void EnterHavingClause(OQLGrammarParser.HavingClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterHavingClause);
        }

        public override void ExitHavingClause(OQLGrammarParser.HavingClauseContext context)
        {
            // HAVING needs its condition expression, just as WHERE does.
            this.ast.ExitItem(context,
                (result) => result.GetChild<Expr>() != null,
                (result) => new HavingClause(result.GetChild<Expr>()),
                this.listener.ExitHavingClause);
        }

        public override void EnterSelectClause(OQLGrammarParser.SelectClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterSelectClause);
        }

        public override void ExitSelectClause(OQLGrammarParser.SelectClauseContext context)
        {
            this.ast.ExitItem(context, (result) =>
            {
                // DISTINCT is read before either branch so that both the star form and the
                // column-list form keep it.
                bool isDistinct = context.DISTINCT().IsValidNode();
                // SELECT * becomes one column whose path holds just the asterisk token, rather
                // than an empty column list. Any SelectColumn children are ignored in this branch.
                if (context.ASTERISK().IsValidNode())
                {
                    ITextToken token = context.ASTERISK().Symbol.From();
                    return new SelectClause(isDistinct, new[]
                    {
                        new SelectColumn(new ColumnExpr(new PathIdentifier(new[] {token})))
                    });
                }

                var expressions = result.GetChildren<SelectColumn>();
                // Only when the clause's last token is a comma (SELECT a, ) does an empty
                // placeholder column get appended after the parsed columns.
                if (context.Stop?.Type != OQLGrammarLexer.COMMA)
                {
                    return new SelectClause(isDistinct, expressions);
                }

                var selectTerminatingColumn = new EmptySelectColumn();
                // The range starts at the comma's line and column with a width of one, covering
                // the comma itself.
                selectTerminatingColumn.Range = new TextRange(context.Stop.Line, context.Stop.Column, 1);
                // The placeholder goes after all parsed columns, so "SELECT a," yields column a
                // followed by the empty column.
                return new SelectClause(isDistinct, expressions.Concat(new SelectColumn[] { selectTerminatingColumn }).ToList());
            }, this.listener.ExitSelectClause);
        }

        public override void EnterSelectColumn(OQLGrammarParser.SelectColumnContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterSelectColumn);
        }



        public override void ExitSelectColumn(OQLGrammarParser.SelectColumnContext context)
        {
            // A column needs its expression; the alias is optional and set after the node is
            // built.
            this.ast.ExitItem(context,
                (result) => result.GetChild<Expr>() != null,
                (result) =>
                {
                    var selectColumn = new SelectColumn(result.GetChild<Expr>());
                    // The alias text comes from GetText on the alias context. Its range starts at
                    // that context's first token and is as wide as the text, e.g. an alias "total"
                    // starting at column 12 spans five characters from column 12.
                    if (context.aliasSpec().IsValidNode())
                    {
                        selectColumn.Alias = context.aliasSpec().GetText();
                        selectColumn.AliasRange = new TextRange(
                            context.aliasSpec().Start.Line
                            , context.aliasSpec().Start.Column
                            , selectColumn.Alias.Length);
                    }

                    return selectColumn;
                },
                this.listener.ExitSelectColumn);
        }

        public override void EnterFromClause(OQLGrammarParser.FromClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterFromClause);
        }

        public override void ExitFromClause(OQLGrammarParser.FromClauseContext context)
        {
            this.ast.ExitItem(context,
                (result) => result.GetChild<FromElement>() != null,
                (result) =>
                {
                    var fromElement = result.GetChild<FromElement>();
                    return new FromClause(fromElement, result.GetChildren<JoinElement>());
                },
                this.listener.ExitFromClause);
        }

        public override void EnterFromElement(OQLGrammarParser.FromElementContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterFromElement);
        }

        public override void ExitFromElement(OQLGrammarParser.FromElementContext context)
        {
            // The check only requires that some syntax node was collected, either a table path or
            // a subquery.
            this.ast.ExitItem(context, (result) => result.GetChildren<OqlAstNode>().Any(),
                (result) =>
                {
                    // Without a valid table path, the element is taken to be a subquery.
                    FromElement fromElement = !context.pathIdentifier().IsValidNode()
                        ? result.GetChild<UnionQuery>()
                        : new Table(result.GetChild<PathIdentifier>());
                    // The alias range follows the same rule as for select columns: it starts at
                    // the alias context's first token and its width is the alias text length.
                    if (context.aliasSpec().IsValidNode())
                    {
                        fromElement.Alias = context.aliasSpec().GetText();
                        fromElement.AliasRange = new TextRange(
                            context.aliasSpec().Start.Line
                            , context.aliasSpec().Start.Column
                            , fromElement.Alias.Length);
                    }

                    return fromElement;
                },
                this.listener.ExitFromElement);
        }

        public override void EnterJoin(OQLGrammarParser.JoinContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterJoin);
        }

        public override void ExitJoin(OQLGrammarParser.JoinContext context)
        {
            // The check needs a FromElement plus one of three things: a comma join, no ON context
            // at all, or a valid ON context. An ON clause whose condition context is invalid fails
            // the check.
            this.ast.ExitItem(context,
                (result) => result.GetChild<FromElement>() != null
                            && (context.COMMA().IsValidNode()
                                || context.joinOnCondition() == null
                                || context.joinOnCondition().IsValidNode()),
                (result) =>
                {
                    // Inner is the fallback when there is no comma and none of LEFT, RIGHT or FULL
                    // is present, so a plain JOIN becomes an inner join.
                    JoinType joinType = JoinType.Inner;

                    // The comma form (FROM a, b) is tested first and always becomes a cross join,
                    // before joinType is consulted.
                    if (context.COMMA().IsValidNode())
                    {
                        joinType = JoinType.Cross;
                    }
                    else if (context.joinType().LEFT().IsValidNode())
                    {
                        joinType = JoinType.Left;
                    }
                    else if (context.joinType().RIGHT().IsValidNode())
                    {
                        joinType = JoinType.Right;
                    }
                    else if (context.joinType().FULL().IsValidNode())
                    {
                        // FULL maps to JoinType.Outer.
                        joinType = JoinType.Outer;
                    }

                    var fromElement = result.GetChild<FromElement>();
                    // The condition is the Expr passed up by ExitJoinOnCondition. It is null for
                    // comma joins and for joins whose ON context is missing or invalid.
                    var joinElement = new JoinElement(joinType, fromElement)
                    {
                        Condition = context.joinOnCondition().IsValidNode() ? result.GetChild<Expr>() : null

                    };

                    return joinElement;
                },
                this.listener.ExitJoin);
        }


        public override void EnterJoinOnCondition(OQLGrammarParser.JoinOnConditionContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterJoinOnCondition);
        }

        public override void ExitJoinOnCondition(OQLGrammarParser.JoinOnConditionContext context)
        {
            // Passes the condition through unchanged so that ExitJoin finds it as an Expr child.
            this.ast.ExitItem(context,
                (result) => result.GetChild<Expr>() != null,
                (result) => result.GetChild<Expr>(),
                this.listener.ExitJoinOnCondition);
        }

        public override void EnterOrderByClause(OQLGrammarParser.OrderByClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterOrderByClause);
        }

        public override void ExitOrderByClause(OQLGrammarParser.OrderByClauseContext context)
        {
            // At least one ORDER BY element is required.
            this.ast.ExitItem(context,
                (result) => result.GetChildren<OrderByElement>().Any(),
                (result) => new OrderByClause(result.GetChildren<OrderByElement>()),
                this.listener.ExitOrderByClause);
        }

        public override void EnterOrderByElement(OQLGrammarParser.OrderByElementContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterOrderByElement);
        }

        public override void ExitOrderByElement(OQLGrammarParser.OrderByElementContext context)
        {
            // Only a path identifier can be an ORDER BY key here, and it is wrapped as a column
            // expression. The direction is Descending only when DESC is present and Ascending
            // otherwise, even without ASC.
            this.ast.ExitItem(context,
                (result) => result.GetChildren<PathIdentifier>().Any(),
                (result) => new OrderByElement(new ColumnExpr(result.GetChild<PathIdentifier>()), context.DESC().IsValidNode() ? OrderByType.Descending : OrderByType.Ascending),
                this.listener.ExitOrderByElement);
        }

        public override void EnterExpr(OQLGrammarParser.ExprContext context)
        {
            // OR chains, AND chains, LIKE concatenations and all arithmetic levels share
            // EnterSequenceExpr and ExitSequenceExpr, which fold operand and operator lists into
            // binary trees.
            this.EnterSequenceExpr(context, context.OR().ToArray(), context.andExpr().ToArray());
        }

        public override void ExitExpr(OQLGrammarParser.ExprContext context)
        {
            this.ExitSequenceExpr(context, context.OR().ToArray());
        }

        public override void EnterAndExpr(OQLGrammarParser.AndExprContext context)
        {
            this.EnterSequenceExpr(context, context.AND().ToArray(), context.notExpr().ToArray());
        }

        public override void ExitAndExpr(OQLGrammarParser.AndExprContext context)
        {
            this.ExitSequenceExpr(context, context.AND().ToArray());
        }

        public override void EnterNotExpr(OQLGrammarParser.NotExprContext context)
        {
            // A NOT expression gets its own item only when the NOT keyword is present. The exit
            // call repeats the same condition so that enter and exit agree.
            this.ast.EnterItem(context.NOT().IsValidNode(), context, this.listener.EnterNotExpr);
        }

        public override void ExitNotExpr(OQLGrammarParser.NotExprContext context)
        {
            this.ast.ExitItem(context.NOT().IsValidNode(), context,
                (result) => result.GetChild<Expr>() != null,
                (result) => new UnaryExpr(context.NOT().GetText(), result.GetChild<Expr>()),
                this.listener.ExitNotExpr);
        }

        public override void EnterPredicateExpr(OQLGrammarParser.PredicateExprContext context)
        {
            // Only the LIKE, IN and IS NULL forms get their own item. This three-way condition
            // must be kept identical at exit.
            this.ast.EnterItem(context.likeClause().IsValidNode() || context.inClause().IsValidNode()
                || context.isNullClause().IsValidNode(), context, this.listener.EnterPredicateExpr);
        }

        public override void ExitPredicateExpr(OQLGrammarParser.PredicateExprContext context)
        {
            this.ast.ExitItem(context.likeClause().IsValidNode() || context.inClause().IsValidNode()
                || context.isNullClause().IsValidNode(), context,
                (result) => result.GetChildren<Expr>().Count == 2,
                (result) =>
                {
                    // The clause node was built with a null subject, and Clone attaches the first
                    // Expr as its tested operand. For example, name LIKE 'A%' first yields a
                    // LikeExpr with a null subject and pattern 'A%', which is then cloned with
                    // name.
                    var preExpr = result.GetChild<PredicateExpr>();
                    return preExpr.Clone(result.GetChildren<Expr>().First());
                },
                this.listener.ExitPredicateExpr);
        }

        public override void EnterLikeClause(OQLGrammarParser.LikeClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterLikeClause);
        }

        public override void ExitLikeClause(OQLGrammarParser.LikeClauseContext context)
        {
            // Exactly one Expr, the pattern, is expected. The tested value is supplied later by
            // ExitPredicateExpr, so the subject is null here.
            this.ast.ExitItem(context,
                (result) => result.GetChildren<Expr>().Count == 1,
                (result) => new LikeExpr(null, result.GetChild<Expr>())
                {
                    Not = context.NOT().IsValidNode()
                },
                this.listener.ExitLikeClause);
        }

        public override void EnterLikeExpr(OQLGrammarParser.LikeExprContext context)
        {
            // A LIKE pattern may be a PLUS-joined sequence of literals or variables, which the
            // sequence helpers fold into "+" binary expressions.
            this.EnterSequenceExpr(context, context.PLUS().ToArray(), context.literalOrVariableExpr().ToArray());
        }

        public override void ExitLikeExpr(OQLGrammarParser.LikeExprContext context)
        {
            this.ExitSequenceExpr(context, context.PLUS().ToArray());
        }

        public override void EnterInClause(OQLGrammarParser.InClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterInClause);
        }

        public override void ExitInClause(OQLGrammarParser.InClauseContext context)
        {
            // The check accepts the three IN forms: a subquery with a UnionQuery child, a
            // parenthesized list with at least one Expr, or a variable with a VariableExpr child.
            this.ast.ExitItem(context,
                (result) => (context.subQuery().IsValidNode() && result.GetChild<UnionQuery>() != null)
                    || (context.RPAREN().IsValidNode() && result.GetChildren<Expr>().Count > 0)
                    || (context.variableExpr().IsValidNode() && result.GetChild<VariableExpr>() != null),
                (result) =>
                {
                    var expressions = result.GetChildren<Expr>();
                    UnionQuery subQuery = null;
                    var constants = new List<Expr>();
                    VariableExpr variable = null;

                    // Only one of SubQuery, Constants and Variable is filled. In the subquery and
                    // variable forms Constants is an empty list, not null.
                    if (context.subQuery().IsValidNode())
                    {
                        subQuery = result.GetChild<UnionQuery>();
                    }
                    else if (context.LPAREN().IsValidNode())
                    {
                        constants.AddRange(expressions);
                    }
                    else
                    {
                        // In the variable form the first Expr child is taken, and the as-cast
                        // leaves Variable null if that child is not a VariableExpr.
                        variable = expressions.First() as VariableExpr;
                    }

                    // The tested value is left null and is attached by ExitPredicateExpr.
                    return new InExpr(null)
                    {
                        SubQuery = subQuery,
                        Constants = constants,
                        Variable = variable,
                        Not = context.NOT().IsValidNode()
                    };
                },
                this.listener.ExitInClause);
        }

        public override void EnterIsNullClause(OQLGrammarParser.IsNullClauseContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterIsNullClause);
        }

        public override void ExitIsNullClause(OQLGrammarParser.IsNullClauseContext context)
        {
            // No check is made. IS NULL and IS NOT NULL differ only in the Not flag, and the
            // subject is filled in by ExitPredicateExpr.
            this.ast.ExitItem(context,
                (result) => new IsNullExpr(null) { Not = context.NOT().IsValidNode() },
                this.listener.ExitIsNullClause);
        }

        public override void EnterExistsExpr(OQLGrammarParser.ExistsExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterExistsExpr);
        }

        public override void ExitExistsExpr(OQLGrammarParser.ExistsExprContext context)
        {
            // EXISTS requires a built subquery.
            this.ast.ExitItem(context,
                (result) => result.GetChild<UnionQuery>() != null,
                (result) => new ExistsExpr(result.GetChild<UnionQuery>()),
                this.listener.ExitExistsExpr);
        }

        public override void EnterComparisonExpr(OQLGrammarParser.ComparisonExprContext context)
        {
            // The flag is false when the rule has only one side and no comparison operator, so
            // only real comparisons get their own item.
            this.ast.EnterItem(context.comparisonOperator().IsValidNode(), context, this.listener.EnterComparisonExpr);
        }

        public override void ExitComparisonExpr(OQLGrammarParser.ComparisonExprContext context)
        {
            this.ast.ExitItem(context.comparisonOperator().IsValidNode(), context,
                result => result.GetChildren<Expr>().Count == 2,
                result => new BinaryExpr(context.comparisonOperator().op.Text, result.GetChildren<Expr>().First(), result.GetChildren<Expr>().Last()),
                this.listener.ExitComparisonExpr);
        }

        public override void EnterLhsArithmeticExpr(OQLGrammarParser.LhsArithmeticExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterLhsArithmeticExpr);
        }



        public override void ExitLhsArithmeticExpr(OQLGrammarParser.LhsArithmeticExprContext context)
        {
            // Passes the single inner expression through unchanged.
            this.ast.ExitItem(context,
                (result) => result.GetChild<Expr>() != null,
                (result) => result.GetChild<Expr>(),
                this.listener.ExitLhsArithmeticExpr);
        }

        public override void EnterArithmeticExpr(OQLGrammarParser.ArithmeticExprContext context)
        {
            // Additive chains hold multiply levels, which hold power levels, which hold unary
            // expressions. This nesting of rules, not the sequence helper, is what gives
            // multiplication precedence over addition.
            this.EnterSequenceExpr(context, context.additiveOperator().ToArray(), context.multiplyExpr().ToArray());
        }

        public override void ExitArithmeticExpr(OQLGrammarParser.ArithmeticExprContext context)
        {
            this.ExitSequenceExpr(context, context.additiveOperator().ToArray());
        }

        public override void EnterMultiplyExpr(OQLGrammarParser.MultiplyExprContext context)
        {
            this.EnterSequenceExpr(context, context.multiplyOperator().ToArray(), context.powerExpr().ToArray());
        }

        public override void ExitMultiplyExpr(OQLGrammarParser.MultiplyExprContext context)
        {
            this.ExitSequenceExpr(context, context.multiplyOperator().ToArray());
        }

        public override void EnterPowerExpr(OQLGrammarParser.PowerExprContext context)
        {
            // Powers are folded from the left like every other sequence, so 2^3^2 becomes (2^3)^2.
            this.EnterSequenceExpr(context, context.EXP().ToArray(), context.unaryExpr().ToArray());
        }

        public override void ExitPowerExpr(OQLGrammarParser.PowerExprContext context)
        {
            this.ExitSequenceExpr(context, context.EXP().ToArray());
        }

        public override void EnterUnaryExpr(OQLGrammarParser.UnaryExprContext context)
        {
            // A sign gets its own item only when + or - is present, and the exit repeats this
            // condition.
            this.ast.EnterItem(context.PLUS().IsValidNode() || context.MINUS().IsValidNode(), context, this.listener.EnterUnaryExpr);
        }

        public override void ExitUnaryExpr(OQLGrammarParser.UnaryExprContext context)
        {
            // The node keeps the matched sign's text, e.g. -x becomes UnaryExpr("-", x).
            this.ast.ExitItem(context.PLUS().IsValidNode() || context.MINUS().IsValidNode(), context,
                (result) => result.GetChild<Expr>() != null,
                (result) => new UnaryExpr(context.op.Text, result.GetChild<Expr>()),
            this.listener.ExitUnaryExpr);
        }

        public override void EnterPrimaryExpr(OQLGrammarParser.PrimaryExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterPrimaryExpr);
        }

        public override void ExitPrimaryExpr(OQLGrammarParser.PrimaryExprContext context)
        {
            // The check accepts only the three node kinds that the switch below converts.
            this.ast.ExitItem(context,
                (result) =>
                {
                    var item = result.GetChild<OqlAstNode>();
                    return item is PathIdentifier || item is UnionQuery || item is Expr;
                },
                (result) =>
                {
                    var item = result.GetChild<OqlAstNode>();
                    // A bare path becomes a column reference, a nested query is wrapped as a
                    // SubQueryExpr, and an Expr is passed through as it is.
                    Expr expr = item switch
                    {
                        PathIdentifier pathIdentifier => new ColumnExpr(pathIdentifier),
                        UnionQuery unionQuery => new SubQueryExpr(unionQuery),
                        Expr e => e,
                        _ => throw new InvalidOperationException($"Error parsing a primary expression in OQL in line {context.Start.Line}, position {context.Start.Column}"),
                    };

                    return expr;
                },
                this.listener.ExitPrimaryExpr);
        }

        public override void EnterLiteralExpr(OQLGrammarParser.LiteralExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterLiteralExpr);
        }

        public override void ExitLiteralExpr(OQLGrammarParser.LiteralExprContext context)
        {
            this.ast.ExitItem(context,
                (_) =>
                {
                    // Integers try int first. A NATURAL too large for int falls back to long, e.g.
                    // 2147483648, one above int.MaxValue, becomes a long literal.
                    if (context.NATURAL().IsValidNode() && int.TryParse(context.NATURAL().GetText(), out var intValue))
                    {
                        return new LiteralExpr(intValue);
                    }
                    else if (context.NATURAL().IsValidNode())
                    {
                        return new LiteralExpr(context.NATURAL().ParseChecked(long.Parse));
                    }
                    else if (context.REAL().IsValidNode())
                    {
                        // Reals are parsed with the format provider from DoubleUtil instead of the
                        // current culture's number format.
                        return new LiteralExpr(context.REAL().ParseChecked(v => double.Parse(v, DoubleUtil.InvariantNumberFormatInfo)));
                    }
                    else if (context.STRING_LITERAL().IsValidNode())
                    {
                        // String literals are stored as the converted token.
                        return new LiteralExpr(context.STRING_LITERAL().Symbol.From());
                    }
                    else if (context.NULL().IsValidNode())
                    {
                        // NULL becomes a literal whose value is null.
                        return new LiteralExpr(null);
                    }

                    // This is reached only when none of the four literal token kinds (NATURAL,
                    // REAL, STRING_LITERAL, NULL) is valid.
                    throw new InvalidOperationException($"Error parsing a literal in OQL in line {context.Start.Line}, position {context.Start.Column}");
                },
                this.listener.ExitLiteralExpr);
        }

        public override void EnterVariableExpr(OQLGrammarParser.VariableExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterVariableExpr);
        }

        public override void ExitVariableExpr(OQLGrammarParser.VariableExprContext context)
        {
            this.ast.ExitItem(context,
                (_) => new VariableExpr(context.VARIABLE().Symbol.From()),
                this.listener.ExitVariableExpr);
        }

        public override void EnterBooleanExpr(OQLGrammarParser.BooleanExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterBooleanExpr);
        }

        public override void ExitBooleanExpr(OQLGrammarParser.BooleanExprContext context)
        {
            // TRUE yields true, and any other boolean form yields false.
            this.ast.ExitItem(context, (_) => new LiteralExpr(context.TRUE().IsValidNode()), this.listener.ExitBooleanExpr);
        }

        public override void EnterAggregateColumn(OQLGrammarParser.AggregateColumnContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterAggregateColumn);
        }

        public override void ExitAggregateColumn(OQLGrammarParser.AggregateColumnContext context)
        {
            this.ast.ExitItem(context,
                (_) => context.RPAREN().IsValidNode(),
                (result) =>
                {
                    // A COUNT token directly in this rule is the COUNT(*) form, built as Count
                    // over a column whose path is the asterisk token. A COUNT inside
                    // aggregateFunction instead counts the argument expression.
                    if (context.COUNT().IsValidNode())
                    {
                        return new AggregateExpr(AggregateFunction.Count,
                            new ColumnExpr(new PathIdentifier(new[] { context.ASTERISK().Symbol.From() })));
                    }

                    // The tests run in the order SUM, COUNT, AVG, MIN, MAX. Anything else throws,
                    // reporting the rule's start line and column.
                    var aggregateFunction = context.aggregateFunction().SUM().IsValidNode() ? AggregateFunction.Sum
                        : context.aggregateFunction().COUNT().IsValidNode() ? AggregateFunction.Count
                        : context.aggregateFunction().AVG().IsValidNode() ? AggregateFunction.Average
                        : context.aggregateFunction().MIN().IsValidNode() ? AggregateFunction.Minimum
                        : context.aggregateFunction().MAX().IsValidNode() ? AggregateFunction.Maximum
                        : throw new InvalidOperationException(
                            "An invalid aggregate function was found while parsing OQL "
                            + $" in line {context.Start.Line}, position {context.Start.Column}");

                    return new AggregateExpr(aggregateFunction, result.GetChild<Expr>());
                },
                this.listener.ExitAggregateColumn);
        }

        public override void EnterCastExpr(OQLGrammarParser.CastExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterCastExpr);
        }

        public override void ExitCastExpr(OQLGrammarParser.CastExprContext context)
        {
            this.ast.ExitItem(context,
                result => context.IsValidNode() && result.GetChild<Expr>() != null,
                result => new CastExpr(result.GetChild<Expr>(), context.dataType().Start.From()),
                this.listener.ExitCastExpr);
        }

        public override void EnterDatePartExpr(OQLGrammarParser.DatePartExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterDatePartExpr);
        }

        public override void ExitDatePartExpr(OQLGrammarParser.DatePartExprContext context)
        {
            this.ast.ExitItem(context,
                result => result.GetChild<DatePartTypeParserNode>() != null && result.GetChildren<Expr>().Count == 1,
                result =>
                {
                    var datePartType = result.GetChild<DatePartTypeParserNode>();
                    var fromDate = result.GetChild<Expr>();
                    var dateFormat = context.STRING_LITERAL().IsValidNode()
                        ? new LiteralExpr(context.STRING_LITERAL().Symbol.From())
                        : null;
                    return new DatePartExpr(datePartType.DatePartType, fromDate, dateFormat);
                },
                this.listener.ExitDatePartExpr);
        }

        public override void EnterDateDiffExpr(OQLGrammarParser.DateDiffExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterDateDiffExpr);
        }

        public override void ExitDateDiffExpr(OQLGrammarParser.DateDiffExprContext context)
        {
            this.ast.ExitItem(context,
                result => result.GetChild<DatePartTypeParserNode>() != null && result.GetChildren<Expr>().Count == 2,
                result =>
                {
                    var datePartType = result.GetChild<DatePartTypeParserNode>();
                    var dates = result.GetChildren<Expr>();
                    var dateFormat = context.STRING_LITERAL().IsValidNode()
                        ? new LiteralExpr(context.STRING_LITERAL().Symbol.From())
                        : null;
                    return new DateDiffExpr(datePartType.DatePartType, dates.First(), dates.Last(), dateFormat);
                },
                this.listener.ExitDateDiffExpr);
        }

        public override void EnterDatePartType(OQLGrammarParser.DatePartTypeContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterDatePartType);
        }

        public override void ExitDatePartType(OQLGrammarParser.DatePartTypeContext context)
        {
            this.ast.ExitItem(context,
                _ => DatePartTypeParserNode.IsDefined(context.op.Text),
                _ => new DatePartTypeParserNode(context.op.Text),
                this.listener.ExitDatePartType);
        }

        public override void EnterGenericFunctionCall(OQLGrammarParser.GenericFunctionCallContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterGenericFunctionCall);
        }

        public override void ExitGenericFunctionCall(OQLGrammarParser.GenericFunctionCallContext context)
        {
            this.ast.ExitItem(context,
                result => new FunctionCallExpr(context.functionName.Text.ToLower(), result.GetChildren<Expr>()),
                this.listener.ExitGenericFunctionCall);
        }

        public override void EnterCaseExpr(OQLGrammarParser.CaseExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterCaseExpr);
        }

        public override void ExitCaseExpr(OQLGrammarParser.CaseExprContext context)
        {
            this.ast.ExitItem(context,
                result =>
                {
                    var expressions = result.GetChildren<Expr>();
                    // When a switch expression is present it is the first Expr child, and when
                    // ELSE is present the else result is the last.
                    Expr? switchExpr = context.switchExpr().IsValidNode() && expressions != null ? expressions.FirstOrDefault() : null;
                    Expr? elseExpr = context.ELSE().IsValidNode() && expressions != null ? expressions.LastOrDefault() : null;
                    var caseExpr = new CaseExpr()
                    {
                        SwitchExpr = switchExpr,
                        ElseExpr = elseExpr
                    };

                    // Removing the switch and else values leaves WHEN and THEN values alternating.
                    // For CASE x WHEN 1 THEN 'a' WHEN 2 THEN 'b' ELSE 'c' END, the Exprs
                    // [x,1,'a',2,'b','c'] become [1,'a',2,'b'].
                    var whenExprs = expressions.Skip(switchExpr != null ? 1 : 0).SkipLast(elseExpr != null ? 1 : 0).ToList();
                    // Zipping the list with itself shifted by one gives (1,'a'),('a',2),(2,'b'),
                    // and keeping even indexes leaves the pairs (1,'a') and (2,'b'). A trailing
                    // value without a partner forms no pair.
                    whenExprs.Zip(whenExprs.Skip(1), (when, then) => (First: when, Second: then))
                        .Where((_, index) => index % 2 == 0)
                        .Select((whens, _) => whens)
                        .ToList()
                        .ForEach(x => caseExpr.AddWhen(x.First, x.Second));

                    return caseExpr;
                },
                this.listener.ExitCaseExpr
                );
        }

        public override void EnterSwitchExpr(OQLGrammarParser.SwitchExprContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterSwitchExpr);
        }

        public override void ExitSwitchExpr(OQLGrammarParser.SwitchExprContext context)
        {
            // Passes the switch operand through so that ExitCaseExpr sees it as the first Expr.
            this.ast.ExitItem(context,
                result => result.GetChild<Expr>() != null,
                result => result.GetChild<Expr>(),
                this.listener.ExitSwitchExpr);
        }

        public override void EnterPathIdentifier(OQLGrammarParser.PathIdentifierContext context)
        {
            this.ast.EnterItem(context, this.listener.EnterPathIdentifier);
        }

        public override void ExitPathIdentifier(OQLGrammarParser.PathIdentifierContext context)
        {
            // Every node in the subtree must be valid. All terminal tokens are kept, including
            // separators, except those whose text is a lone double-quote character.
            this.ast.ExitItem(context,
                _ => IsValidSubtree(context),
                _ => new PathIdentifier(CollectContextTokens(context).Where(t => t.Text.Equals("\"") == false).ToList()),
                this.listener.ExitPathIdentifier);
        }

        private void EnterSequenceExpr(ParserRuleContext context, IParseTree[] ops, IParseTree[] expressions)
        {
            // With no operators, i.e. a single operand, the flag is false. The listener receives
            // both the operator and operand arrays.
            this.ast.EnterItem(ops.Any(), context, c => this.listener.EnterSequenceExpr(context, ops, expressions));
        }

        private void ExitSequenceExpr(ParserRuleContext context, IParseTree[] ops)
        {
            ast.ExitItem(ops.Any(), context,
                (result) => result.GetChildrenWithContext<Expr>().Count == ops.Length + 1,
                (result) =>
                {
                    var arguments = result.GetChildrenWithContext<Expr>();

                    // Operators are zipped with the operands after the first, then folded from the
                    // first operand. For a - b + c this gives ("-",b) and ("+",c), yielding
                    // BinaryExpr("-",a,b) and then BinaryExpr("+",(a-b),c), which is
                    // left-associative.
                    return ops.Select(op => op.GetText()).Zip(arguments.Skip(1), (op, argument) => (First: op, Second: argument)).ToList()
                        .Aggregate(
                            arguments.First().Item2,
                            (acc, arg) =>
                                {
                                    // AddRange receives the accumulated node together with the
                                    // contexts of the leftmost operand and the current right
                                    // operand.
                                    return new BinaryExpr(arg.First, acc, arg.Second.Item2)
                                        .AddRange(acc, arguments.First().Item1, arg.Second.Item1);
                                });
                },
                this.listener.ExitSequenceExpr);
        }

        public static IEnumerable<ITextToken> CollectContextTokens(IParseTree context)
        {
            // Flattens terminal tokens depth-first, left to right. A rule with null children, or
            // any other kind of tree node, contributes nothing.
            return context switch
            {
                TerminalNodeImpl node => new[] { node.Symbol.From() },
                ParserRuleContext ctx => ctx.children?.SelectMany(CollectContextTokens) ?? Array.Empty<ITextToken>(),
                _ => Array.Empty<ITextToken>()
            };

        }

        /// <summary>
        /// Ensures that an AST node does not leave any undefined nodes in parse trees
        /// </summary>
        /// <param name="node">IParseTree node</param>
        private static bool IsValidSubtree(IParseTree node)
        {
            // An invalid node fails at once, even when it is a terminal.
            if (!node.IsValidNode())
            {
                return false;
            }

            // A valid terminal passes. A rule passes only if every child subtree does, and a rule
            // with null children counts as valid. Other IParseTree kinds fail.
            return node switch
            {
                TerminalNodeImpl terminalNode => true
                , ParserRuleContext ctx => ctx.children?.All(IsValidSubtree) ?? true
                , _ => false
            };
        }
    }
}
