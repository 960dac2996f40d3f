/*
 * Declares the return holders of the OQL parser's rules and the prediction for one decision of the
 * primaryExpr rule. Each holder carries the AST node its rule builds in result. Some start with a
 * new empty node that the rule fills in, others stay null until the rule assigns one, and the
 * operator holders have no result field. DFA49 is bound to a recognizer and decision number 49.
 * Its Predict override picks the primaryExpr alternative from one or two lookahead tokens,
 * numbered in the order of the alternatives in Description.
 */
using Antlr.Runtime;
using ParserRuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using DatePartType = Zenranix.Modeler.Oql.Ast.DatePartType;

namespace Zenranix.Modeler.DataStorage.Oql
{
	public partial class OqlParser : Parser
	{
		public class unionQuery_return : ParserRuleReturnScope
		{
			public UnionQuery result;
		}

		public class selectQuery_return : ParserRuleReturnScope
		{
			/// <summary>
			/// Created up front so the rule can add parts while parsing; the select clause,
			/// group-by, order-by and case holders work the same way.
			/// </summary>
			public SelectQuery result = new SelectQuery();
		}

		public class selectClause_return : ParserRuleReturnScope
		{
			public SelectClause result = new SelectClause();
		}

		public class selectColumn_return : ParserRuleReturnScope
		{
			public SelectColumn result;
		}

		public class fromClause_return : ParserRuleReturnScope
		{
			public FromClause result;
		}

		public class fromElement_return : ParserRuleReturnScope
		{
			public FromElement result;
		}

		public class table_return : ParserRuleReturnScope
		{
			public Table result;
		}

		public class subQuery_return : ParserRuleReturnScope
		{
			public SubQuery result;
		}

		public class oqlQueryCall_return : ParserRuleReturnScope
		{
			public OqlQueryCall result;
		}

		public class join_return : ParserRuleReturnScope
		{
			public JoinElement result;
		}

		public class whereClause_return : ParserRuleReturnScope
		{
			public WhereClause result;
		}

		public class groupByClause_return : ParserRuleReturnScope
		{
			public GroupByClause result = new GroupByClause();
		}

		public class havingClause_return : ParserRuleReturnScope
		{
			public HavingClause result;
		}

		public class orderByClause_return : ParserRuleReturnScope
		{
			public OrderByClause result = new OrderByClause();
		}

		public class orderByElement_return : ParserRuleReturnScope
		{
			public OrderByElement result;
		}

		public class expr_return : ParserRuleReturnScope
		{
			public Expr result;
		}

		public class datePartType_return : ParserRuleReturnScope
		{
			/// <summary>
			/// Nullable, so the holder can report that no date part was set.
			/// </summary>
			public DatePartType? result;
		}

		public class roundExpr_return : ParserRuleReturnScope
		{
			public RoundExpr result;
		}

		public class rangeExpr_return : ParserRuleReturnScope
		{
			public RangeExpr result;
		}

		public class functionCallExpr_return : ParserRuleReturnScope
		{
			public FunctionCallExpr result;
		}

		public class caseExpr_return : ParserRuleReturnScope
		{
			public CaseExpr result = new CaseExpr();
		}

		public class pathIdentifier_return : ParserRuleReturnScope
		{
			public PathIdentifier result;
		}

		/// <summary>
		/// Holds no AST node, only the data of the base return scope.
		/// </summary>
		public class andOrOperator_return : ParserRuleReturnScope
		{
		}

		public class comparisonOperator_return : ParserRuleReturnScope
		{
		}

		public class arithmeticOperator_return : ParserRuleReturnScope
		{
		}

		public class unaryOperator_return : ParserRuleReturnScope
		{
		}

		protected class DFA49 : DFA
		{
			public DFA49(BaseRecognizer recognizer)
			{
				this.recognizer = recognizer;
				this.decisionNumber = 49;
				// These tables go to the base DFA, but Predict below decides from the lookahead
				// directly and does not read them.
				this.eot = DFA49_eot;
				this.eof = DFA49_eof;
				this.min = DFA49_min;
				this.max = DFA49_max;
				this.accept = DFA49_accept;
				this.special = DFA49_special;
				this.transition = DFA49_transition;
			}

			/// <summary>
			/// The tables of this decision are lost (their strings are empty in the tree), so the
			/// alternative is chosen from the lookahead, by the first token each alternative takes:
			/// a literal or variable; an aggregate; a function (a function keyword, or a name followed
			/// by '('); CASE; '(' followed by SELECT or FROM for a subquery, any other '(' for a
			/// parenthesized expression; anything else is a column path, which reports the error.
			/// </summary>
			public override int Predict(IIntStream input)
			{
				// Return values are alternative numbers in Description's order: 1 literal or
				// variable, 2 column, 3 aggregate, 4 function call, 5 subquery, 6 case, 7
				// parenthesized expression.
				switch (input.LA(1))
				{
					case NATURAL:
					case REAL:
					case STRING_LITERAL:
					case NULL:
					case VARIABLE:
						return 1;
					case COUNT:
					case SUM:
					case AVG:
					case MIN:
					case MAX:
						return 3;
					case CAST:
					case COALESCE:
					case DATEDIFF:
					case DATEPART:
					case ROUND:
					case RANGEBEGIN:
					case RANGEEND:
						return 4;
					case CASE:
						return 6;
					case LPAREN:
						// Example: '(' followed by SELECT gives 5 for a subquery, while '('
						// followed by a number gives 7 for a parenthesized expression.
						return input.LA(2) == SELECT || input.LA(2) == FROM ? 5 : 7;
					case IDENTIFIER:
						// A name directly followed by '(' is taken as a function call (4); a bare
						// identifier is a column path (2).
						return input.LA(2) == LPAREN ? 4 : 2;
					default:
						return 2;
				}
			}

			public override string Description
			{
				// Restates the grammar rule this decision belongs to, for use wherever the
				// decision is described.
				get { return "602:1: primaryExpr[ OqlScope scope ] returns [ Expr result ] : ( literalOrVariableExpr | columnExpr[scope] | aggregateColumn[scope] | functionCall[scope] | subQuery[scope] | caseExpr[scope] | LPAREN expr[scope] RPAREN );"; }
			}
		}
	}
}
