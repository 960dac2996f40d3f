/*
 * Turns partly typed OQL query text into the auto-completion state that fits the end of the text,
 * by running the OQL parser with a listener that reacts to grammar rule events. When a clause's
 * keyword is present, the listener pushes a completion state for it, and on exit it pops that
 * state if more text follows, so the state left on top belongs to the construct still open at the
 * end. Alongside this it keeps three stacks of scopes. Each exit handler post-processes its AST
 * node against the current scope and adds the node's names to a new scope, so later clauses can
 * suggest names from earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Antlr4.Runtime;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Oql.Ast;
using Zenranix.Modeler.Oql.AutoCompletion;
using Zenranix.Modeler.Oql.Parser;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Core.View.Oql
{
	/// <summary>
	/// Entry point for query auto-completion: a single call parses the text and returns the
	/// resulting state.
	/// </summary>
	public static class OqlQueryAutoCompletionParser
	{
		/// <summary>
		/// Returns null only if no state was ever pushed; once the query rule is entered, the
		/// bottom state is an EmptyState.
		/// </summary>
		public static AutoCompletionState ParseQuery(OqlQueryContext context, string queryText)
		{
			OqlQueryAutoCompletionListener listener = new OqlQueryAutoCompletionListener(context, queryText);
			OqlParser.ParseOqlQuery(queryText, listener);
			return listener.GetAutoCompletionState();
		}

		/// <summary>
		/// Tracks completion states and name scopes while the parser walks the query; one instance
		/// serves one parse.
		/// </summary>
		private class OqlQueryAutoCompletionListener : OqlBaseListener
		{
			private readonly OqlQueryContext queryContext;
			/// <summary>
			/// Length of the trimmed text, so trailing whitespace does not count as text after a
			/// token.
			/// </summary>
			private readonly int textLength;
			/// <summary>
			/// Top of this stack is the answer; each Enter handler pushes and the matching Exit
			/// handler pops only when text follows the construct.
			/// </summary>
			private readonly Stack<AutoCompletionState> autoCompletion;
			private readonly Stack<OqlScope> scopes;
			/// <summary>
			/// Scopes built when the first select query exits, made visible to ORDER BY through
			/// EnterOrderByClause.
			/// </summary>
			private readonly Stack<OqlScope> orderByScopes;
			/// <summary>
			/// One scope per nested select query; the from clause adds its elements here so the
			/// select clause can see them.
			/// </summary>
			private readonly Stack<OqlScope> selectScopes;
			/// <summary>
			/// Passed to PathIdentifierState so identifiers typed after FROM complete as entities
			/// rather than expressions.
			/// </summary>
			private bool inFromClause = false;

			public OqlQueryAutoCompletionListener(OqlQueryContext queryContext, string text)
			{
				this.queryContext = queryContext;
				this.textLength = text.Trim().Length;
				this.autoCompletion = new Stack<AutoCompletionState>();
				this.scopes = new Stack<OqlScope>();
				this.orderByScopes = new Stack<OqlScope>();
				this.selectScopes = new Stack<OqlScope>();
			}

			internal AutoCompletionState GetAutoCompletionState()
			{
				AutoCompletionState existingAutoCompletionState = null;
				if (autoCompletion.Count != 0)
					existingAutoCompletionState = autoCompletion.Peek();
				return existingAutoCompletionState;
			}

			/// <summary>
			/// True when any non-whitespace character lies after the token. For example, with
			/// "SELECT a FROM b" (length 15), token "b" stops at index 14, and 15 &lt; 15 is false,
			/// so the cursor is treated as still inside that clause.
			/// </summary>
			private bool HasTextAfter(IToken token)
			{
				return (token.StopIndex + 1) < textLength;
			}

			/// <summary>
			/// Seeds the state stack with EmptyState and the scope stack with a root scope, so
			/// every Peek has something before the first clause.
			/// </summary>
			public override void EnterOqlQuery(OQLGrammarParser.OqlQueryContext context)
			{
				autoCompletion.Push(new EmptyState(this.queryContext));
				PushNewScope(null);
			}

			/// <summary>
			/// Removes the scope that ExitFirstSelectQuery pushed onto orderByScopes.
			/// </summary>
			public override void ExitUnionQuery(OQLGrammarParser.UnionQueryContext context, UnionQuery unionQuery)
			{
				PopScope(nameof(ExitFirstSelectQuery), orderByScopes);
			}
			/// <summary>
			/// Resolves the finished select against the current scope, then exposes its results in
			/// a child scope on orderByScopes for a later ORDER BY.
			/// </summary>
			public override void ExitFirstSelectQuery(OQLGrammarParser.FirstSelectQueryContext context, SelectQuery selectQuery)
			{
				PushNewScope(
					PeekScope(),
					(currentScope, newScope) =>
					{
						selectQuery.PostProcess(this.queryContext, currentScope);
						selectQuery.AddToScope(queryContext, newScope);
					},
					orderByScopes);
			}
			/// <summary>
			/// Gives each select query its own child scope, so names from a subquery stay out of
			/// the outer query.
			/// </summary>
			public override void EnterSelectQuery(OQLGrammarParser.SelectQueryContext context)
			{
				PushNewScope(PeekScope(), selectScopes);
			}
			public override void ExitSelectQuery(OQLGrammarParser.SelectQueryContext context, SelectQuery query)
			{
				PopScope(nameof(EnterSelectQuery), selectScopes);
			}
			// End select query grammar

			// From clause and elements grammar
			public override void ExitTableExpression(OQLGrammarParser.TableExpressionContext context, SelectQuery partialSelectQuery)
			{
				// Drops the scope pushed by ExitFromClause. After that, the from clause is
				// post-processed against the outer scope, and its elements are added to the
				// enclosing select's scope.
				PopScope(nameof(ExitFromClause));

				partialSelectQuery.From.PostProcess(queryContext, PeekScope());

				partialSelectQuery.From.AddToScope(queryContext, PeekScope(selectScopes));
			}
			// End from clause and elements grammar

			// Start where clause
			public override void EnterWhereClause(OQLGrammarParser.WhereClauseContext context)
			{
				// The state is pushed only once the WHERE keyword exists, so a half-typed keyword
				// gets no expression completion.
				if (ParserUtils.IsValidNode(context.WHERE()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitWhereClause(OQLGrammarParser.WhereClauseContext context, WhereClause whereClause)
			{
				// Nothing after the clause means the cursor is still in it, so its state stays on
				// top.
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}
			}
			//End where clause

			// Group by clause
			public override void EnterGroupByClause(OQLGrammarParser.GroupByClauseContext context)
			{
				if (ParserUtils.IsValidNode(context.BY()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitGroupByClause(OQLGrammarParser.GroupByClauseContext context, GroupByClause groupByClause)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}
			}

			// Having clause
			public override void EnterHavingClause(OQLGrammarParser.HavingClauseContext context)
			{
				if (ParserUtils.IsValidNode(context.HAVING()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, PeekScope()));
				}
			}

			public override void ExitHavingClause(OQLGrammarParser.HavingClauseContext context, HavingClause havingClause)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}
			}

			public override void EnterSelectClause(OQLGrammarParser.SelectClauseContext context)
			{
				// The select clause sees the scope of its own select query, which is where the
				// from elements were added.
				scopes.Push(PeekScope(selectScopes));
				if (ParserUtils.IsValidNode(context.SELECT()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, PeekScope()));
				}
			}

			public override void ExitSelectClause(OQLGrammarParser.SelectClauseContext context, SelectClause selectClause)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}

				// Matches the push in EnterSelectClause.
				PopScope(nameof(EnterSelectQuery));
			}

			public override void EnterFromClause(OQLGrammarParser.FromClauseContext context)
			{
				// Stays set until ExitFromClause, so every path identifier parsed in between is
				// treated as a from element.
				inFromClause = true;
				if (ParserUtils.IsValidNode(context.FROM()))
				{
					autoCompletion.Push(new FromClauseState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitFromClause(OQLGrammarParser.FromClauseContext context, FromClause fromClause)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}

				// Discards the scope pushed by the last ExitFromElement. The whole from clause is
				// then resolved against the remaining scope and its names are placed in a fresh
				// child scope for the rest of the table expression.
				PopScope(nameof(ExitFromElement));
				inFromClause = false;
				PushNewScope(
				   PeekScope(),
				   (currentScope, newScope) =>
				   {
					   fromClause.PostProcess(this.queryContext, currentScope);
					   fromClause.AddToScope(this.queryContext, newScope);
				   });
			}

			/// <summary>
			/// Copies the current scope instead of adding to it, so scopes other handlers already
			/// hold are not changed. The element is post-processed against the current scope and
			/// added to the copy.
			/// </summary>
			public override void ExitFromElement(OQLGrammarParser.FromElementContext context, FromElement fromElement)
			{
				PushScopeCopy(
					PeekScope(),
					(currentScope, newScope) =>
					{
						fromElement.PostProcess(this.queryContext, currentScope);
						fromElement.AddToScope(this.queryContext, newScope);
					});
			}

			public override void EnterJoin(OQLGrammarParser.JoinContext context)
			{
				// Either a comma or a join type starts another from element, so entity completion
				// applies again.
				if (ParserUtils.IsValidNode(context.COMMA()) || ParserUtils.IsValidNode(context.joinType()))
				{
					autoCompletion.Push(new FromClauseState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitJoin(OQLGrammarParser.JoinContext context, JoinElement joinElement)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}

				// Removes the scope pushed when the joined element exited and adds that element to
				// the scope below, the one the join continues from.
				PopScope(nameof(ExitFromElement));
				joinElement.FromElement.AddToScope(this.queryContext, this.PeekScope());
			}

			public override void EnterJoinOnCondition(OQLGrammarParser.JoinOnConditionContext context)
			{
				if (ParserUtils.IsValidNode(context.ON()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitJoinOnCondition(OQLGrammarParser.JoinOnConditionContext context, Expr conditionExpression)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}
			}

			public override void EnterOrderByClause(OQLGrammarParser.OrderByClauseContext context)
			{
				// ORDER BY resolves against the scope that ExitFirstSelectQuery stored, which
				// holds the select's output.
				scopes.Push(PeekScope(orderByScopes));
				if (ParserUtils.IsValidNode(context.BY()))
				{
					autoCompletion.Push(new ScopeState(this.queryContext, this.PeekScope()));
				}
			}

			public override void ExitOrderByClause(OQLGrammarParser.OrderByClauseContext context, OrderByClause orderByClause)
			{
				if (HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}

				PopScope(nameof(ExitFirstSelectQuery));
			}

			/// <summary>
			/// When a comparison operator has been typed and nothing follows it, the right-hand
			/// side is being typed, so RhsState receives the left operand, for example after "WHERE
			/// a =".
			/// </summary>
			public override void ExitLhsArithmeticExpr(OQLGrammarParser.LhsArithmeticExprContext context, Expr result)
			{
				// Handles only left operands whose parent is a comparison expression.
				OQLGrammarParser.ComparisonExprContext comparisonExpr = (OQLGrammarParser.ComparisonExprContext)context.Parent;
				if (ParserUtils.IsValidNode(comparisonExpr.comparisonOperator())
					&& !HasTextAfter(comparisonExpr.comparisonOperator().op))
				{
					autoCompletion.Push(new RhsState(this.queryContext, this.PeekScope(), result));
				}
			}

			/// <summary>
			/// Suggests target types after "AS" until the closing parenthesis appears.
			/// </summary>
			public override void EnterCastExpr(OQLGrammarParser.CastExprContext context)
			{
				if (ParserUtils.IsValidNode(context.AS())
					&& !ParserUtils.IsValidNode(context.RPAREN()))
				{
					autoCompletion.Push(new CastAsState(this.queryContext));
				}
			}

			/// <summary>
			/// Before the first comma the date part is being typed. After the time zone comma, and
			/// until a string literal appears, the time zone is being typed.
			/// </summary>
			public override void EnterDatePartExpr(OQLGrammarParser.DatePartExprContext context)
			{
				if (ParserUtils.IsValidNode(context.LPAREN()) && context.exprComma == null)
				{
					autoCompletion.Push(new DatePartState(this.queryContext));
				}
				else if (context.tzComma != null && !ParserUtils.IsValidNode(context.STRING_LITERAL()))
				{
					autoCompletion.Push(new TimeZoneState(this.queryContext));
				}
			}

			/// <summary>
			/// Same argument logic as EnterDatePartExpr.
			/// </summary>
			public override void EnterDateDiffExpr(OQLGrammarParser.DateDiffExprContext context)
			{
				if (ParserUtils.IsValidNode(context.LPAREN()) && context.exprComma == null)
				{
					autoCompletion.Push(new DatePartState(this.queryContext));
				}
				else if (context.tzComma != null && !ParserUtils.IsValidNode(context.STRING_LITERAL()))
				{
					autoCompletion.Push(new TimeZoneState(this.queryContext));
				}
			}

			/// <summary>
			/// A WHEN without a matching THEN means a condition is being typed. For example, "CASE
			/// WHEN x = 1 THEN 2 WHEN" has 2 WHENs and 1 THEN, so RhsState is pushed with no left
			/// operand.
			/// </summary>
			public override void EnterCaseExpr(OQLGrammarParser.CaseExprContext context)
			{
				// CaseExpr with switchExpr, the cases are sought in switchExpr
				if (ParserUtils.IsValidNode(context.switchExpr()))
				{
					// This form is handled in ExitSwitchExpr, where the switch value is known.
					return;
				}
				// Only when the WHEN block is not closed
				int amountWhens = context.WHEN().Count(ParserUtils.IsValidNode);
				int amountThens = context.THEN().Count(ParserUtils.IsValidNode);

				if (amountWhens > amountThens)
				{
					autoCompletion.Push(new RhsState(queryContext, this.PeekScope(), null));
				}
			}

			/// <summary>
			/// Like EnterCaseExpr, but the switch expression becomes the left operand, so
			/// suggestions can match its type.
			/// </summary>
			public override void ExitSwitchExpr(OQLGrammarParser.SwitchExprContext context, Expr switchContext)
			{
				OQLGrammarParser.CaseExprContext caseExpr = (OQLGrammarParser.CaseExprContext)context.Parent;
				int amountWhens = caseExpr.WHEN().Count(ParserUtils.IsValidNode);
				int amountThens = caseExpr.THEN().Count(ParserUtils.IsValidNode);

				if (amountWhens > amountThens)
				{
					autoCompletion.Push(new RhsState(queryContext, this.PeekScope(), switchContext));
				}
			}

			/// <summary>
			/// Builds the identifier from the raw tokens, because the parsed identifier does not
			/// exist yet on entry.
			/// </summary>
			public override void EnterPathIdentifier(OQLGrammarParser.PathIdentifierContext context)
			{
				var rawTokens = OqlParserListener.CollectContextTokens(context).ToList();
				// Skips empty identifiers, identifiers with an odd number of quote tokens (an open
				// quoted part), and identifiers with exactly one non-quote token.
				if (rawTokens.Count == 0 || (rawTokens.FindAll(t => t.Text.Equals("\"")).Count % 2 == 1 || rawTokens.FindAll(t => !t.Text.Equals("\"")).Count == 1))
				{
					// PathIdentifier without any tokens, with an odd amount of "
					// or with a single other token.
					return;
				}
				PathIdentifier pathIdentifier = new PathIdentifier(rawTokens);
				autoCompletion.Push(new PathIdentifierState(pathIdentifier, queryContext, this.PeekScope(), inFromClause));
			}

			/// <summary>
			/// A single-token identifier keeps its state even with text after it.
			/// </summary>
			public override void ExitPathIdentifier(OQLGrammarParser.PathIdentifierContext context, PathIdentifier pathIdentifier)
			{
				if (pathIdentifier.Tokens.Count > 1 && this.HasTextAfter(context.Stop))
				{
					autoCompletion.TryPop(out _);
				}
			}

			/// <summary>
			/// Pushes an empty child scope. The caller's name is recorded as the scope's origin.
			/// </summary>
			private void PushNewScope(OqlScope parentScope, Stack<OqlScope> stackToPush = null, [CallerMemberName] string callerMemberName = "Unknown")
			{
				(stackToPush ?? scopes).Push(new AnnotatedOqlScope(parentScope, callerMemberName));
			}

			/// <summary>
			/// Runs processScopes before the push, so the lambda can resolve against the parent and
			/// fill the new child while neither is on the stack yet.
			/// </summary>
			private void PushNewScope(
				OqlScope currentScope,
				Action<OqlScope, OqlScope> processScopes,
				Stack<OqlScope> stackToPush = null,
				[CallerMemberName] string callerMemberName = "Unknown")
			{
				AnnotatedOqlScope newScope = new AnnotatedOqlScope(currentScope, callerMemberName);
				processScopes(currentScope, newScope);
				(stackToPush ?? scopes).Push(newScope);
			}

			/// <summary>
			/// The copy keeps the parent and the entries of currentScope. The result is a sibling
			/// scope that can receive more entries without changing the one it was copied from.
			/// </summary>
			private void PushScopeCopy(
				OqlScope currentScope,
				Action<OqlScope, OqlScope> processScopes,
				Stack<OqlScope> stackToPush = null,
				[CallerMemberName] string callerMemberName = "Unknown")
			{
				OqlScope newScope = (currentScope as AnnotatedOqlScope).GetCopy(callerMemberName);
				processScopes(currentScope, newScope);
				(stackToPush ?? scopes).Push(newScope);
			}

			/// <summary>
			/// An empty stack is left as is instead of throwing.
			/// </summary>
			private void PopScope(string scopeSourceName, Stack<OqlScope> stackToPop = null)
			{
				Stack<OqlScope> scopeStack = stackToPop ?? scopes;
				if (scopeStack.Count > 0)
				{
					scopeStack.Pop();
				}
			}

			/// <summary>
			/// Never returns null: an empty stack yields a fresh parentless scope labelled with the
			/// caller, so handlers can run on incomplete input.
			/// </summary>
			private OqlScope PeekScope(Stack<OqlScope> stackToPeek = null, [CallerMemberName] string callerMemberName = "Unknown")
			{
				(stackToPeek ?? scopes).TryPeek(out OqlScope curScope);
				return curScope ?? new AnnotatedOqlScope(null, $"EmptyScopePeekFrom_{callerMemberName}");
			}

			/// <summary>
			/// Scope carrying a label of the handler that created it.
			/// </summary>
			private class AnnotatedOqlScope : OqlScope
			{
				private readonly string Origin;
				public AnnotatedOqlScope(OqlScope parentScope, string origin) : base(parentScope)
				{
					this.Origin = origin;
				}

				/// <summary>
				/// Copying everything is useful because scopes should be immutable. Otherwise entering the same type of scopes in different contexts can lead to unexpected behaviour.
				/// </summary>
				/// <param name="newCallerMemberName">The name of the method from which the scope was entered</param>
				internal OqlScope GetCopy(string newCallerMemberName)
				{
					// The copy shares the parent and copies only the top-level map, so the entry
					// values themselves are shared with the original.
					AnnotatedOqlScope copyScope = new AnnotatedOqlScope(this.ParentScope, $"Copy of {Origin}({newCallerMemberName})");
					foreach (KeyValuePair<string, object> item in this.ScopeMap)
					{
						copyScope.ScopeMap.Add(item.Key, item.Value);
					}
					return copyScope;
				}
			}
		}
	}
}
