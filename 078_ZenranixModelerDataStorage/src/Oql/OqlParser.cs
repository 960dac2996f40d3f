/*
 * Parses a query token stream into the query AST through ANTLR 3 recursive-descent rules. oqlQuery
 * wraps unionQuery, which reads one or more selectQuery items and then optional ORDER BY, LIMIT
 * and OFFSET. Each selectQuery accepts either SELECT-first or FROM-first order and delegates to
 * selectClause, tableExpression, fromClause, fromElement and table, and every rule that returns a
 * _return object stores a TextRange from its first token to the last consumed token. Child
 * OqlScope objects are chained so later clauses can resolve names introduced by earlier ones. When
 * EnableAutoCompletion is called before oqlQuery, SELECT and FROM push states on a stack and pop
 * them only when the cursor passed to SetText lies past the clause, so GetAutoCompletionState
 * afterwards reports the clause that holds the cursor.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using IList = System.Collections.IList;
using ArrayList = System.Collections.ArrayList;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

using Hashtable = System.Collections.Hashtable;

namespace Zenranix.Modeler.DataStorage.Oql
{
    public partial class OqlParser : Parser
    {
        /// <summary>
        /// Token type numbers shared with the lexer. Several decisions below test contiguous ranges
        /// of them, e.g. AS..IDENTIFIER is 11..12 and INNER..LEFT is 19..21 (INNER, JOIN, LEFT), so
        /// changing any value here silently changes which tokens those range checks accept.
        /// </summary>
        public const int MONTH = 63;
        public const int JOIN = 20;
        public const int MINUS = 89;
        public const int WHEN = 76;
        public const int QUARTER = 62;
        public const int YEAR = 61;
        public const int SEMICOLON = 4;
        public const int WHITESPACE = 96;
        public const int ELSE = 78;
        public const int INNER = 19;
        public const int CAST = 50;
        public const int LEFT = 21;
        public const int IN = 38;
        public const int DISTINCT = 8;
        public const int DAYOFYEAR = 64;
        public const int LPAREN = 14;
        public const int DOT = 17;
        public const int IS = 39;
        public const int SUM = 46;
        public const int WHERE = 25;
        public const int DATEPART = 59;
        public const int CASE = 75;
        public const int AS = 11;
        public const int MIN = 48;
        public const int COUNT = 45;
        public const int THEN = 77;
        public const int DATEDIFF = 60;
        public const int MAX = 49;
        public const int GROUP = 26;
        public const int ORDER = 29;
        public const int ASC = 30;
        public const int RANGEBEGIN = 73;
        public const int VARIABLE = 44;
        public const int BY = 27;
        public const int RIGHT = 23;
        public const int OFFSET = 34;
        public const int LONG = 56;
        public const int COMMA = 10;
        public const int WILDCARD = 98;
        public const int GREATER = 86;
        public const int ASTERISK = 9;
        public const int SELECT = 7;
        public const int DIV = 90;
        public const int INCOMPLETE_STRING_LITERAL = 97;
        public const int INCOMPLETE_REAL = 93;
        public const int NOT_EQUAL = 84;
        public const int STRING = 57;
        public const int MILLISECOND = 71;
        public const int UNION = 5;
        public const int DAY = 65;
        public const int ALL = 6;
        public const int DECIMAL = 53;
        public const int FROM = 13;
        public const int DESC = 31;
        public const int GREATER_OR_EQUAL = 88;
        public const int COALESCE = 58;
        public const int MINUTE = 69;
        public const int QUOTED_IDENTIFIER = 16;
        public const int INCOMPLETE_QUOTED_IDENTIFIER = 95;
        public const int INTEGER = 55;
        public const int NULL = 40;
        public const int RPAREN = 15;
        public const int FULL = 24;
        public const int BOOLEAN = 51;
        public const int NOT = 35;
        public const int AVG = 47;
        public const int LIKE = 36;
        public const int AND = 81;
        public const int REAL = 42;
        public const int END = 79;
        public const int LESS = 85;
        public const int HAVING = 28;
        public const int PLUS = 37;
        public const int INCOMPLETE_VARIABLE = 94;
        public const int FLOAT = 54;
        public const int HOUR = 68;
        public const int ROUND = 72;
        public const int RANGEEND = 74;
        public const int LIMIT = 32;
        public const int NATURAL = 33;
        public const int OUTER = 22;
        public const int IDENTIFIER = 12;
        public const int WEEK = 66;
        public const int EOF = -1;
        public const int ON = 18;
        public const int WEEKDAY = 67;
        public const int OR = 82;
        public const int MOD = 91;
        public const int EXISTS = 41;
        public const int EQUAL = 83;
        public const int SLASH = 80;
        public const int LESS_OR_EQUAL = 87;
        public const int DATETIME = 52;
        public const int STRING_LITERAL = 43;
        public const int SECOND = 70;
        public const int EXP = 92;

        /// <summary>
        /// Full query text and caret offset stored by SetText; only IsAfter reads them, to decide
        /// whether the cursor lies beyond a parsed clause.
        /// </summary>
        private string text;
        private int cursor;
        /// <summary>
        /// Assigned at the start of oqlQuery and handed to every auto-completion state and every
        /// PostProcess/AddToScope call made during that parse.
        /// </summary>
        private OqlQueryContext context;
        /// <summary>
        /// False unless EnableAutoCompletion was called; while false no states are pushed and most
        /// PostProcess/AddToScope calls are skipped, although joined FROM elements are still added
        /// to their scope in fromClause.
        /// </summary>
        private bool autoCompletionEnabled;
        /// <summary>
        /// Set to true on entry to fromClause and back to false only after that rule reaches its
        /// end normally.
        /// </summary>
        private bool inFromClause = false;

        protected DFA49 dfa49;

        const string DFA49_eotS =
            "\x000d\uffff";
        const string DFA49_eofS =
            "";
        const string DFA49_minS =
            "";
        const string DFA49_maxS =
            "";
        const string DFA49_acceptS =
            "";
        const string DFA49_specialS =
            "\x000d\uffff}>";

        /// <summary>
        /// Gives the parser its own fresh RecognizerSharedState, so no recognizer state is shared
        /// with another parser.
        /// </summary>
        public OqlParser(ITokenStream input) : this(input, new RecognizerSharedState())
        {
        }

        /// <summary>
        /// Auto-completion states in nesting order: oqlQuery pushes an EmptyState at the bottom,
        /// selectClause pushes a ScopeState after SELECT and fromClause pushes a FromClauseState
        /// after FROM; a clause pops its state only if the cursor is past its last token, so the
        /// top after parsing belongs to the clause the cursor is in.
        /// </summary>
        private Stack<AutoCompletionState> autoCompletion = new Stack<AutoCompletionState>();

        public OqlParser(ITokenStream input, RecognizerSharedState state) : base(input, state)
        {
            InitializeCyclicDFAs();
        }

        public override string[] TokenNames
        {
            get
            {
                return tokenNames;
            }
        }

        public override string GrammarFileName
        {
            get
            {
                return "./Zenranix.Modeler.DataStorage/Oql/Parser/Oql.g";
            }
        }

        /// <summary>
        /// Must be called before parsing for cursor-sensitive popping; with no text, IsAfter
        /// answers true and every SELECT and FROM clause pops its state once parsed.
        /// </summary>
        internal void SetText(string text, int cursor)
        {
            this.text = text;
            this.cursor = cursor;
        }

        /// <summary>
        /// Call this before oqlQuery, because the bottom EmptyState is pushed only at the start of
        /// oqlQuery and only when this flag is already set.
        /// </summary>
        internal void EnableAutoCompletion()
        {
            autoCompletionEnabled = true;
        }

        /// <summary>
        /// Stack.Peek throws InvalidOperationException on an empty stack, which is the case when no
        /// parse ran with auto completion enabled; the stack is not cleared here or in oqlQuery, so
        /// states left from an earlier parse stay beneath the new ones.
        /// </summary>
        internal AutoCompletionState GetAutoCompletionState()
        {
            return autoCompletion.Peek();
        }

        /// <summary>
        /// Throws instead of logging and continuing, so the first recognition error ends the whole
        /// parse and callers receive a WrappedRecognitionException wrapping the original exception.
        /// </summary>
        public override void ReportError(RecognitionException e)
        {
            throw new WrappedRecognitionException(e);
        }

        /// <summary>
        /// Tells whether the caret lies strictly beyond the end of the given token, used to decide
        /// if a finished clause no longer contains the cursor.
        /// </summary>
        private bool IsAfter(IToken token)
        {
            // Missing text or token data is treated as "cursor after", which makes the calling
            // clause pop its auto-completion state.
            if (text == null || token == null || token.Text == null)
            {
                return true;
            }
            // The token's end column is its start column plus its text length; TextRange.ToCursor
            // turns that line and column into an offset into text so it can be compared with
            // cursor.
            int cursorAfterToken =
                new TextRange(token.Line, token.CharPositionInLine + token.Text.Length, 0).ToCursor(text);
            // Strictly greater: a cursor sitting exactly at the token's end is not after it, so
            // the clause keeps its state and completion is still offered for that clause.
            return cursor > cursorAfterToken;
        }

        /// <summary>
        /// Entry rule: sets the shared context, seeds the auto-completion stack, parses a union
        /// query with a fresh root scope and then requires the end of input.
        /// </summary>
        public OqlQuery oqlQuery(OqlQueryContext context)
        {
            OqlQuery result = null;
            unionQuery_return unionQuery1 = null;
            this.context = context;
            if (autoCompletionEnabled)
            {
                // Bottom of the stack, left in place when the cursor is outside every SELECT and
                // FROM clause.
                autoCompletion.Push(new EmptyState(context));
            }
            // Root scope; every scope made below is a child of this one, so names added there are
            // visible to all clauses.
            var scope = new OqlScope();
            try
            {
                {
                    // PushFollow records the follow set used for error recovery; each call is
                    // paired with state._fsp-- after the sub-rule returns so the follow stack
                    // stays balanced.
                    PushFollow(FOLLOW_unionQuery_in_oqlQuery92);
                    unionQuery1 = unionQuery(scope);

                    state._fsp--;

                    // A single trailing SEMICOLON is optional and consumed without changing the
                    // result.
                    int alt7 = 2;
                    int LA7_0 = input.LA(1);

                    if ((LA7_0 == SEMICOLON))
                    {
                        alt7 = 1;
                    }
                    switch (alt7)
                    {
                        case 1:
                            {
                                Match(input, SEMICOLON, FOLLOW_SEMICOLON_in_oqlQuery95);


                            }
                            break;

                    }

                    // Requiring EOF makes any leftover token after the query a recognition error
                    // instead of being ignored.
                    Match(input, EOF, FOLLOW_EOF_in_oqlQuery98);

                }

                // The union result is wrapped even when null, in which case OqlQuery receives
                // default(UnionQuery).
                result = new OqlQuery(unionQuery1 != null ? unionQuery1.result : default(UnionQuery));
            }

            catch (RecognitionException e)
            {
                ReportError(e);
                Recover(input, e);
            }

            return result;
        }
        // $ANTLR end "oqlQuery"

        // $ANTLR start "unionQuery"
        // Oql.g:128:1: unionQuery[OqlScope scope] returns [UnionQuery result] : selectQuery[scope] ( UNION ( ALL )? selectQuery[scope] )* ( orderByClause[scopeAfterSelect] )? ( limitClause[$result] )? ( offsetClause[$result] )? ;
        public unionQuery_return unionQuery(OqlScope scope)
        {
            // Parses SELECT queries joined by UNION [ALL], then the optional ORDER BY, LIMIT and
            // OFFSET clauses that apply to the whole union.
            unionQuery_return retval = new unionQuery_return();
            retval.Start = input.LT(1);

            selectQuery_return selectQuery2 = default(selectQuery_return);
            selectQuery_return selectQuery3 = default(selectQuery_return);
            orderByClause_return orderByClause4 = default(orderByClause_return);

            // Child scope that, with auto completion on, also holds the names produced by the
            // first SELECT, so the ORDER BY can resolve column aliases.
            OqlScope scopeAfterSelect = new OqlScope(scope);
            try
            {
                {
                    PushFollow(FOLLOW_selectQuery_in_unionQuery131);
                    selectQuery2 = selectQuery(scope);

                    state._fsp--;

                    // The union is created from the first select; later branches are appended to
                    // its SelectQueries list in the loop below.
                    retval.result = new UnionQuery(selectQuery2 != null ? selectQuery2.result : default(SelectQuery));
                    // PostProcess runs against the outer scope while AddToScope fills
                    // scopeAfterSelect, and only the first SELECT of the union reaches this step,
                    // so only its aliases are visible to ORDER BY.
                    if (autoCompletionEnabled)
                    {
                        // Currently, we only have column aliases in the select clause, which introduces
                        // new tokens, which are shown for auto completion. So we need to create AST
                        // objects for those tokens to make sure we offer them as completion entity.
                        (selectQuery2 != null ? selectQuery2.result : default(SelectQuery)).PostProcess(context, scope);
                        (selectQuery2 != null ? selectQuery2.result : default(SelectQuery)).AddToScope(context, scopeAfterSelect);
                    }
                    // Oql.g:131:3: ( UNION ( ALL )? selectQuery[scope] )*
                    while (true)
                    {
                        // Repeats while the next token is UNION; any other token ends the loop and
                        // the optional trailing clauses are tried.
                        int alt9 = 2;
                        int LA9_0 = input.LA(1);

                        if ((LA9_0 == UNION))
                        {
                            alt9 = 1;
                        }

                        if (alt9 != 1)
                        {
                            break;
                        }

                        // Oql.g:131:4: UNION ( ALL )? selectQuery[scope]
                        Match(input, UNION, FOLLOW_UNION_in_unionQuery142);
                        // Oql.g:131:10: ( ALL )?
                        int alt8 = 2;
                        // ALL is matched when present but not stored on the result, so UNION and
                        // UNION ALL produce the same AST here.
                        int LA8_0 = input.LA(1);

                        if ((LA8_0 == ALL))
                        {
                            alt8 = 1;
                        }
                        switch (alt8)
                        {
                            case 1:
                                {
                                    Match(input, ALL, FOLLOW_ALL_in_unionQuery144);


                                }
                                break;

                        }

                        PushFollow(FOLLOW_selectQuery_in_unionQuery151);
                        selectQuery3 = selectQuery(scope);

                        state._fsp--;

                        // Each further branch is parsed with the same outer scope, not
                        // scopeAfterSelect, so aliases of one branch are not visible inside
                        // another.
                        retval.result.SelectQueries.Add(selectQuery3 != null ? selectQuery3.result : default(SelectQuery)
                        );

                    }

                    // Oql.g:137:2: ( orderByClause[scopeAfterSelect] )?
                    int alt10 = 2;
                    // ORDER BY is only tried when ORDER is next and is resolved against
                    // scopeAfterSelect.
                    int LA10_0 = input.LA(1);

                    if ((LA10_0 == ORDER))
                    {
                        alt10 = 1;
                    }
                    switch (alt10)
                    {
                        case 1:
                            {
                                PushFollow(FOLLOW_orderByClause_in_unionQuery163);
                                orderByClause4 = orderByClause(scopeAfterSelect);

                                state._fsp--;

                                retval.result.OrderBy = orderByClause4 != null ? orderByClause4.result : default;

                            }
                            break;

                    }

                    // Oql.g:140:2: ( limitClause[$result] )?
                    int alt11 = 2;
                    // LIMIT and OFFSET receive the union query itself instead of returning a value
                    // that this rule stores.
                    int LA11_0 = input.LA(1);

                    if ((LA11_0 == LIMIT))
                    {
                        alt11 = 1;
                    }
                    switch (alt11)
                    {
                        case 1:
                            {
                                PushFollow(FOLLOW_limitClause_in_unionQuery175);
                                limitClause(retval.result);

                                state._fsp--;


                            }
                            break;

                    }

                    // Oql.g:143:2: ( offsetClause[$result] )?
                    int alt12 = 2;
                    // The order is fixed: "LIMIT 10 OFFSET 5" parses, but for "OFFSET 5 LIMIT 10"
                    // this rule ends after OFFSET and oqlQuery then fails because LIMIT is neither
                    // SEMICOLON nor EOF.
                    int LA12_0 = input.LA(1);

                    if ((LA12_0 == OFFSET))
                    {
                        alt12 = 1;
                    }
                    switch (alt12)
                    {
                        case 1:
                            {
                                PushFollow(FOLLOW_offsetClause_in_unionQuery185);
                                offsetClause(retval.result);

                                state._fsp--;


                            }
                            break;

                    }

                    // LT(-1) is the last token consumed, which marks the rule's end.
                    retval.Stop = input.LT(-1);

                    // Range starts at the first token's line and column and its length is the text
                    // from first to last token; e.g. "SELECT a FROM t" starting at column 0 gives
                    // a length of 15.
                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }

        // $ANTLR start "selectQuery"
        // Oql.g:147:1: selectQuery[OqlScope scope] returns [SelectQuery result] : ({...}? => selectClause[scopeForHaving] tableExpression[$result, scope] | tableExpression[$result, scope] {...}? => selectClause[scopeForHaving] );
        public selectQuery_return selectQuery(OqlScope scope)
        {
            // Parses a single query in either SELECT ... FROM ... or FROM ... SELECT ... order,
            // chosen by the first token.
            selectQuery_return retval = new selectQuery_return();
            retval.Start = input.LT(1);

            selectClause_return selectClause5 = default(selectClause_return);
            selectClause_return selectClause6 = default(selectClause_return);

            // Child scope handed to the select clause; in the FROM-first form it is filled with
            // the FROM elements before SELECT is parsed.
            OqlScope scopeForHaving = new OqlScope(scope);
            try
            {
                {
                    // Oql.g:149:3: ({...}? => selectClause[scopeForHaving] tableExpression[$result, scope] | tableExpression[$result, scope] {...}? => selectClause[scopeForHaving] )
                    int alt13 = 2;
                    // One token of lookahead decides: SELECT chooses the select-first form, FROM
                    // the from-first form, and anything else raises NoViableAltException, which
                    // ReportError then rethrows wrapped.
                    int LA13_0 = input.LA(1);

                    if ((LA13_0 == SELECT))
                    {
                        alt13 = 1;
                    }
                    else if ((LA13_0 == FROM))
                    {
                        alt13 = 2;
                    }
                    else
                    {
                        NoViableAltException nvae_d13s0 =
                            new NoViableAltException("", 7, 0, input);

                        throw nvae_d13s0;
                    }
                    switch (alt13)
                    {
                        case 1:
                            {
                                // Oql.g:150:3: {...}? => selectClause[scopeForHaving] tableExpression[$result, scope]
                                PushFollow(FOLLOW_selectClause_in_selectQuery216);
                                // In the select-first form the select clause is parsed before
                                // FROM, so scopeForHaving does not yet contain the FROM tables at
                                // this point.
                                selectClause5 = selectClause(scopeForHaving);

                                state._fsp--;

                                // retval.result is never assigned in this rule, so the SelectQuery
                                // must already exist on the return object; the rule only fills its
                                // Select, From, Where and GroupBy.
                                retval.result.Select = selectClause5 != null ? selectClause5.result : default(SelectClause);

                                PushFollow(FOLLOW_tableExpression_in_selectQuery223);
                                tableExpression(retval.result, scope);

                                state._fsp--;


                            }
                            break;
                        case 2:
                            {
                                // Oql.g:153:14: tableExpression[$result, scope] {...}? => selectClause[scopeForHaving]
                                PushFollow(FOLLOW_tableExpression_in_selectQuery229);
                                // FROM-first form: tableExpression fills From, Where and GroupBy
                                // of the same SelectQuery before the select clause is read.
                                tableExpression(retval.result, scope);

                                state._fsp--;

                                if (autoCompletionEnabled)
                                {
                                    // Currently, we only have column aliases in the select clause, which introduces
                                    // new tokens, which are shown for auto completion. So we need to create AST
                                    // objects for those tokens to make sure we offer them as completion entity.
                                    retval.result.From.PostProcess(context, scope);
                                    // With auto completion on, the FROM elements are processed
                                    // here a second time, this time into scopeForHaving, so the
                                    // SELECT that follows can resolve table names and aliases.
                                    retval.result.From.AddToScope(context, scopeForHaving);
                                }

                                PushFollow(FOLLOW_selectClause_in_selectQuery238);
                                selectClause6 = selectClause(scopeForHaving);

                                state._fsp--;

                                retval.result.Select = selectClause6 != null ? selectClause6.result : default(SelectClause);

                            }
                            break;
                    }

                    retval.Stop = input.LT(-1);

                    // Same range rule as in unionQuery, covering the whole query in whichever
                    // order it was written.
                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }
        // $ANTLR end "selectQuery"

        // $ANTLR start "tableExpression"
        // Oql.g:161:1: tableExpression[OqlQuery query, OqlScope scope] : fromClause[scope] ({...}? => whereClause[scopeForSelect] )? ({...}? => groupByClause[scopeForSelect] )? ;
        public void tableExpression(SelectQuery query, OqlScope scope)
        {
            // Parses the mandatory FROM clause followed by optional WHERE and GROUP BY, storing
            // each on the given query.
            fromClause_return fromClause7 = default(fromClause_return);
            whereClause_return whereClause8 = default(whereClause_return);
            groupByClause_return groupByClause9 = default(groupByClause_return);

            // Child scope for WHERE and GROUP BY; with auto completion on it receives the FROM
            // elements, so conditions can refer to table aliases.
            OqlScope scopeForSelect = new OqlScope(scope);
            try
            {
                {
                    PushFollow(FOLLOW_fromClause_in_tableExpression259);
                    // FROM elements are resolved against the outer scope, so a table cannot refer
                    // to names introduced by its own FROM clause except through the join scopes
                    // built in fromClause.
                    fromClause7 = fromClause(scope);

                    state._fsp--;

                    // query.From is set before the WHERE clause is parsed, so the
                    // PostProcess/AddToScope step below already sees the finished FROM clause.
                    query.From = fromClause7 != null ? fromClause7.result : default(FromClause);
                    if (autoCompletionEnabled)
                    {
                        // Currently, we only have column aliases in the select clause, which introduces
                        // new tokens, which are shown for auto completion. So we need to create AST
                        // objects for those tokens to make sure we offer them as completion entity.
                        query.From.PostProcess(context, scope);
                        query.From.AddToScope(context, scopeForSelect);
                    }
                    // Oql.g:170:2: ({...}? => whereClause[scopeForSelect] )?
                    int alt14 = 2;
                    // WHERE is only entered when the next token is WHERE; otherwise query.Where
                    // keeps its prior value.
                    int LA14_0 = input.LA(1);

                    if ((LA14_0 == WHERE))
                    {
                        alt14 = 1;
                    }
                    switch (alt14)
                    {
                        case 1:
                            {
                                // Oql.g:170:11: {...}? => whereClause[scopeForSelect]
                                PushFollow(FOLLOW_whereClause_in_tableExpression270);
                                whereClause8 = whereClause(scopeForSelect);

                                state._fsp--;

                                query.Where = whereClause8 != null ? whereClause8.result : default(WhereClause);

                            }
                            break;

                    }

                    // Oql.g:171:2: ({...}? => groupByClause[scopeForSelect] )?
                    int alt15 = 2;
                    // GROUP BY comes after WHERE and is resolved against the same scopeForSelect.
                    int LA15_0 = input.LA(1);

                    if ((LA15_0 == GROUP))
                    {
                        alt15 = 1;
                    }
                    switch (alt15)
                    {
                        case 1:
                            {
                                // Oql.g:171:11: {...}? => groupByClause[scopeForSelect]
                                PushFollow(FOLLOW_groupByClause_in_tableExpression282);
                                groupByClause9 = groupByClause(scopeForSelect);

                                state._fsp--;

                                query.GroupBy = groupByClause9 != null ? groupByClause9.result : default(GroupByClause);

                            }
                            break;

                    }

                }
            }
            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
        }
        // $ANTLR end "tableExpression"

        // $ANTLR start "selectClause"
        // Oql.g:180:1: selectClause[OqlScope scope] returns [SelectClause result] : SELECT ( DISTINCT )? ( ASTERISK | selectColumn[scope] ( COMMA selectColumn[scope] )* ) ;
        public selectClause_return selectClause(OqlScope scope)
        {
            // Parses SELECT, optional DISTINCT, and either a lone asterisk or a comma-separated
            // list of columns.
            selectClause_return retval = new selectClause_return();
            retval.Start = input.LT(1);

            IToken ASTERISK10 = default(IToken);
            selectColumn_return selectColumn11 = default(selectColumn_return);
            selectColumn_return selectColumn12 = default(selectColumn_return);

            try
            {
                {
                    Match(input, SELECT, FOLLOW_SELECT_in_selectClause313);
                    // Pushed right after SELECT so a cursor anywhere inside the column list finds
                    // a ScopeState on top of the stack.
                    if (autoCompletionEnabled)
                    {
                        // We need to push a state here because instead of a FROM clause, we might have started
                        // working on a select clause.
                        autoCompletion.Push(new ScopeState(context, scope));
                    }
                    // Oql.g:189:3: ( DISTINCT )?
                    int alt16 = 2;
                    // DISTINCT only sets the flag on the existing SelectClause result; no other
                    // token is recorded for it.
                    int LA16_0 = input.LA(1);

                    if ((LA16_0 == DISTINCT))
                    {
                        alt16 = 1;
                    }
                    switch (alt16)
                    {
                        case 1:
                            {
                                Match(input, DISTINCT, FOLLOW_DISTINCT_in_selectClause323);
                                retval.result.Distinct = true;

                            }
                            break;

                    }

                    // Oql.g:190:3: ( ASTERISK | selectColumn[scope] ( COMMA selectColumn[scope] )* )
                    int alt19 = 2;
                    // Column list start tokens: IDENTIFIER, LPAREN, QUOTED_IDENTIFIER, NATURAL,
                    // PLUS, MINUS, NULL, REAL..CAST (42..50, literals, VARIABLE and aggregates),
                    // COALESCE..DATEDIFF (58..60) and ROUND..CASE (72..75); any other token except
                    // ASTERISK raises NoViableAltException.
                    int LA19_0 = input.LA(1);

                    if ((LA19_0 == ASTERISK))
                    {
                        alt19 = 1;
                    }
                    else if ((LA19_0 == IDENTIFIER || LA19_0 == LPAREN || LA19_0 == QUOTED_IDENTIFIER || LA19_0 == NATURAL || LA19_0 == PLUS || LA19_0 == NULL || (LA19_0 >= REAL && LA19_0 <= CAST) || (LA19_0 >= COALESCE && LA19_0 <= DATEDIFF) || (LA19_0 >= ROUND && LA19_0 <= CASE) || LA19_0 == MINUS))
                    {
                        alt19 = 2;
                    }
                    else
                    {
                        // No column start and no asterisk, e.g. "SELECT FROM t", ends here with
                        // NoViableAltException.
                        NoViableAltException nvae_d19s0 =
                            new NoViableAltException("", 12, 0, input);

                        throw nvae_d19s0;
                    }
                    switch (alt19)
                    {
                        case 1:
                            {
                                // Oql.g:190:5: ASTERISK
                                ASTERISK10 = (IToken)Match(input, ASTERISK, FOLLOW_ASTERISK_in_selectClause337);
                                // The asterisk becomes a normal column whose path identifier is
                                // built from the ASTERISK token, so later code handles "*" like
                                // any other column path.
                                retval.result.Columns.Add(new SelectColumn(new ColumnExpr(new PathIdentifier(ASTERISK10))));

                            }
                            break;
                        case 2:
                            {
                                // Oql.g:191:5: selectColumn[scope] ( COMMA selectColumn[scope] )*
                                PushFollow(FOLLOW_selectColumn_in_selectClause349);
                                // Every column is parsed with the same scope, so an alias defined
                                // by one column is not added for the next column here.
                                selectColumn11 = selectColumn(scope);

                                state._fsp--;

                                retval.result.Columns.Add(selectColumn11 != null ? selectColumn11.result : default(SelectColumn));
                                // Oql.g:192:3: ( COMMA selectColumn[scope] )*
                                while (true)
                                {
                                    // Repeats while a COMMA follows; a trailing comma makes the
                                    // next selectColumn call fail because no expression follows.
                                    int alt17 = 2;
                                    int LA17_0 = input.LA(1);

                                    if ((LA17_0 == COMMA))
                                    {
                                        alt17 = 1;
                                    }

                                    if (alt17 != 1)
                                    {
                                        break;
                                    }

                                    // Oql.g:193:5: COMMA selectColumn[scope]
                                    Match(input, COMMA, FOLLOW_COMMA_in_selectClause359);
                                    PushFollow(FOLLOW_selectColumn_in_selectClause365);
                                    selectColumn12 = selectColumn(scope);

                                    state._fsp--;

                                    retval.result.Columns.Add(selectColumn12 != null ? selectColumn12.result : default(SelectColumn));

                                } // while

                            }
                            break;

                    }

                    // Stop is the last consumed token and is also what IsAfter compares with the
                    // cursor below.
                    retval.Stop = input.LT(-1);

                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                    // The ScopeState is popped only if the cursor lies past the last column; with
                    // the cursor inside the clause it stays on top for GetAutoCompletionState.
                    if (autoCompletionEnabled && IsAfter(((IToken)retval.Stop)))
                    {
                        // If this select clause is followed by a FROM clause, we need to pop
                        // the scope of the FROM clause as well. However, if it isn't because we
                        // just parsed a sub-query of the FROM clause, we need to pop anyway.

                        autoCompletion.Pop();
                    }
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }

        // $ANTLR start "selectColumn"
        // Oql.g:206:1: selectColumn[OqlScope scope] returns [SelectColumn result] : arithmeticExpr[scope] ( ( AS )? alias= IDENTIFIER )? ;
        public selectColumn_return selectColumn(OqlScope scope)
        {
            // Parses one expression and an optional alias, either "expr alias" or "expr AS alias".
            selectColumn_return retval = new selectColumn_return();
            retval.Start = input.LT(1);

            IToken alias = default(IToken);
            arithmeticExpr_return arithmeticExpr13 = default(arithmeticExpr_return);

            try
            {
                {
                    PushFollow(FOLLOW_arithmeticExpr_in_selectColumn397);
                    // The expression is parsed by arithmeticExpr with the clause scope, and its
                    // result becomes the column expression.
                    arithmeticExpr13 = arithmeticExpr(scope);

                    state._fsp--;

                    retval.result = new SelectColumn(arithmeticExpr13 != null ? arithmeticExpr13.result : default(ColumnExpr));
                    // Oql.g:209:1: ( ( AS )? alias= IDENTIFIER )?
                    int alt21 = 2;
                    // AS..IDENTIFIER is 11..12, so either AS or a bare IDENTIFIER right after the
                    // expression starts an alias; e.g. "price p" and "price AS p" both set the
                    // alias to p.
                    int LA21_0 = input.LA(1);

                    if (((LA21_0 >= AS && LA21_0 <= IDENTIFIER)))
                    {
                        alt21 = 1;
                    }
                    switch (alt21)
                    {
                        case 1:
                            {
                                // Oql.g:210:7: ( AS )? alias= IDENTIFIER
                                int alt20 = 2;
                                // AS is optional; once an alias is started an IDENTIFIER must
                                // follow, and a QUOTED_IDENTIFIER is not accepted as alias.
                                int LA20_0 = input.LA(1);

                                if ((LA20_0 == AS))
                                {
                                    alt20 = 1;
                                }
                                switch (alt20)
                                {
                                    case 1:
                                        {
                                            Match(input, AS, FOLLOW_AS_in_selectColumn406);

                                        }
                                        break;

                                }

                                alias = (IToken)Match(input, IDENTIFIER, FOLLOW_IDENTIFIER_in_selectColumn409);
                                // The alias is kept as the raw token, so its text and position
                                // stay available on the column.
                                retval.result.AliasToken = alias;

                            }
                            break;

                    }

                    retval.Stop = input.LT(-1);

                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }

        // $ANTLR start "fromClause"
        // Oql.g:218:1: fromClause[OqlScope scope] returns [FromClause result] : FROM fromElement[scope] (join[scopeForJoinElement] )* ;
        public fromClause_return fromClause(OqlScope scope)
        {
            // Parses FROM, a first element and any number of joins, building scopes so each join
            // sees the elements before it.
            fromClause_return retval = new fromClause_return();
            retval.Start = input.LT(1);

            fromElement_return fromElement14 = default(fromElement_return);
            join_return join15 = default(join_return);

            // Scope that accumulates FROM elements: the first one when auto completion is on, and
            // every joined element afterwards.
            OqlScope scopeForJoin = new OqlScope(scope);
            // Snapshot of scopeForJoin handed to the next join; it is replaced after each join.
            OqlScope scopeForJoinElement = null;
            // Raised before FROM is matched and lowered again only once the clause has been fully
            // parsed.
            inFromClause = true;
            try
            {
                {
                    // The FromClauseState is pushed after FROM, so it sits above any ScopeState of
                    // an enclosing SELECT in the FROM-first form.
                    Match(input, FROM, FOLLOW_FROM_in_fromClause444);
                    if (autoCompletionEnabled)
                    {
                        autoCompletion.Push(new FromClauseState(context, scope));
                    }
                    PushFollow(FOLLOW_fromElement_in_fromClause452);
                    // The first element is resolved with the outer scope, not scopeForJoin.
                    fromElement14 = fromElement(scope);

                    state._fsp--;

                    // The first element goes into the FromClause constructor; later elements are
                    // added through Joins.
                    retval.result = new FromClause(fromElement14 != null ? fromElement14.result : default);
                    if (autoCompletionEnabled)
                    {
                        // Currently, we only have column aliases in the select clause, which introduces
                        // new tokens, which are shown for auto completion. So we need to create AST
                        // objects for those tokens to make sure we offer them as completion entity.
                        (fromElement14 != null ? fromElement14.result : default).PostProcess(context, scope);
                        (fromElement14 != null ? fromElement14.result : default).AddToScope(context, scopeForJoin);
                    }
                    // Copy taken after the first element is added, so the first join sees it.
                    scopeForJoinElement = scopeForJoin.GetCopy();
                    // Oql.g:227:3: ( join[scopeForJoinElement] )*
                    while (true)
                    {
                        // A join starts with INNER, JOIN or LEFT (19..21), RIGHT or FULL (23..24)
                        // or a COMMA; OUTER (22) is not in the set, so it cannot begin a join on
                        // its own.
                        int alt22 = 2;
                        int LA22_0 = input.LA(1);

                        if (((LA22_0 >= INNER && LA22_0 <= LEFT) || (LA22_0 >= RIGHT && LA22_0 <= FULL) || LA22_0 == COMMA))
                        {
                            alt22 = 1;
                        }

                        if (alt22 != 1)
                        {
                            break;
                        }

                        PushFollow(FOLLOW_join_in_fromClause466);
                        // Each join gets its own copy; e.g. in "FROM a JOIN b ON ... JOIN c ON
                        // ..." the b join sees a and the c join sees a and b, while nothing added
                        // later reaches a copy that was already handed out.
                        join15 = join(scopeForJoinElement);

                        state._fsp--;

                        // The joined element is added to scopeForJoin regardless of the
                        // auto-completion flag, then a fresh copy is made for the next join.
                        retval.result.Joins.Add(join15 != null ? join15.result : default);

                        (join15 != null ? join15.result : default).FromElement.AddToScope(context, scopeForJoin);
                        // To include the previous joined element in the scope of the next join.
                        scopeForJoinElement = scopeForJoin.GetCopy();

                    } // while

                    // Stop is the last token of the final element or join, used for the range and
                    // for the cursor test below.
                    retval.Stop = input.LT(-1);

                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );

                    // Reached only when the whole clause parsed without a recognition error.
                    inFromClause = false;

                    // The FromClauseState is popped only when the cursor lies past the clause;
                    // otherwise it stays on top so completion offers FROM-clause entries.
                    if (autoCompletionEnabled && IsAfter(((IToken)retval.Stop)))
                    {
                        // If this from clause is followed by a SELECT query, we need to pop
                        // the scope of the FROM clause as well. However, if it isn't because we
                        // just parsed a sub-query of the FROM clause, we need to pop anyway.
                        autoCompletion.Pop();
                    }
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }

        // $ANTLR start "fromElement"
        // Oql.g:244:1: fromElement[OqlScope scope] returns [IFromElement result] : ( table[scope] ( ( AS )? alias= IDENTIFIER )? | {...}? subQuery[scope] ( ( AS )? alias= IDENTIFIER )? );
        public fromElement_return fromElement(OqlScope scope)
        {
            // Decides between a table name and a subquery, then reads an optional alias into the
            // chosen element's AliasToken.
            fromElement_return retval = new fromElement_return();
            retval.Start = input.LT(1);

            IToken alias = default(IToken);
            IToken alias2 = default(IToken);
            table_return table16 = default(table_return);
            subQuery_return subQuery17 = default(subQuery_return);

            try
            {
                {
                    // Oql.g:249:4: ( table[scope] ( ( AS )? alias= IDENTIFIER )? | {...}? subQuery[scope] ( ( AS )? alias= IDENTIFIER )? )
                    int alt28 = 2;
                    // Up to four tokens of lookahead are needed because both alternatives can
                    // begin with a dotted name.
                    int LA28_0 = input.LA(1);

                    if ((LA28_0 == IDENTIFIER || LA28_0 == QUOTED_IDENTIFIER))
                    {
                        // A single name is a table when the next token can follow a FROM element,
                        // such as a clause keyword, an alias, a join keyword, ON, RPAREN or EOF.
                        int LA28_1 = input.LA(2);

                        if ((LA28_1 == DOT))
                        {
                            // After "name." the third token decides: another name needs one more
                            // token, while EOF or ASTERISK still chooses table, so an unfinished
                            // "x." at the end of input parses as a table.
                            int LA28_3 = input.LA(3);

                            if ((LA28_3 == IDENTIFIER || LA28_3 == QUOTED_IDENTIFIER))
                            {
                                // For "a.b" the fourth token decides; LPAREN, as in "a.b(", sends
                                // the element to subQuery.
                                int LA28_5 = input.LA(4);

                                if ((LA28_5 == LPAREN))
                                {
                                    alt28 = 2;
                                }
                                else if ((LA28_5 == EOF || LA28_5 == SEMICOLON || LA28_5 == UNION || LA28_5 == SELECT || (LA28_5 >= COMMA && LA28_5 <= IDENTIFIER) || LA28_5 == RPAREN || (LA28_5 >= DOT && LA28_5 <= LEFT) || (LA28_5 >= RIGHT && LA28_5 <= FULL) || LA28_5 == WHERE || LA28_5 == GROUP || LA28_5 == ORDER || LA28_5 == LIMIT || LA28_5 == OFFSET || LA28_5 == SLASH))
                                {
                                    // COMMA..IDENTIFIER is 10..12 and DOT..LEFT is 17..21, so
                                    // "a.b" followed by a comma, alias, further DOT, ON, join
                                    // keyword or clause keyword is read as a table.
                                    alt28 = 1;
                                }
                                else
                                {
                                    NoViableAltException nvae_d28s5 =
                                        new NoViableAltException("", 20, 5, input);

                                    throw nvae_d28s5;
                                }
                            }
                            else if ((LA28_3 == EOF || LA28_3 == ASTERISK))
                            {
                                // "x.*" and a trailing "x." at end of input are read as table
                                // paths.
                                alt28 = 1;
                            }
                            else
                            {
                                NoViableAltException nvae_d28s3 =
                                    new NoViableAltException("", 20, 3, input);

                                throw nvae_d28s3;
                            }
                        }
                        else if ((LA28_1 == EOF || LA28_1 == SEMICOLON || LA28_1 == UNION || LA28_1 == SELECT || (LA28_1 >= COMMA && LA28_1 <= IDENTIFIER) || LA28_1 == RPAREN || LA28_1 == ON || (LA28_1 >= INNER && LA28_1 <= LEFT) || (LA28_1 >= RIGHT && LA28_1 <= FULL) || LA28_1 == WHERE || LA28_1 == GROUP || LA28_1 == ORDER || LA28_1 == LIMIT || LA28_1 == OFFSET || LA28_1 == SLASH))
                        {
                            // A single name followed by LPAREN is not in this set, so "name(" ends
                            // in NoViableAltException at decision 20 state 1.
                            alt28 = 1;
                        }
                        else
                        {
                            NoViableAltException nvae_d28s1 =
                                new NoViableAltException("", 20, 1, input);

                            throw nvae_d28s1;
                        }
                    }
                    else if ((LA28_0 == LPAREN))
                    {
                        // A leading LPAREN always means a parenthesized subquery.
                        alt28 = 2;
                    }
                    else
                    {
                        // Any other first token, e.g. a literal, cannot start a FROM element.
                        NoViableAltException nvae_d28s0 =
                            new NoViableAltException("", 20, 0, input);

                        throw nvae_d28s0;
                    }
                    switch (alt28)
                    {
                        case 1:
                            {
                                // Oql.g:250:2: table[scope] ( ( AS )? alias= IDENTIFIER )?
                                PushFollow(FOLLOW_table_in_fromElement504);
                                // The table path is parsed by pathIdentifier with the same scope
                                // passed to this rule.
                                table16 = table(scope);

                                state._fsp--;

                                retval.result = table16 != null ? table16.result : default(Table);
                                // Oql.g:251:2: ( ( AS )? alias= IDENTIFIER )?
                                int alt24 = 2;
                                int LA24_0 = input.LA(1);

                                // Same alias rule as selectColumn: AS or a bare IDENTIFIER
                                // (11..12) starts the alias, and after AS an IDENTIFIER is
                                // required.
                                if (((LA24_0 >= AS && LA24_0 <= IDENTIFIER)))
                                {
                                    alt24 = 1;
                                }
                                switch (alt24)
                                {
                                    case 1:
                                        {
                                            // Oql.g:252:2: ( AS )? alias= IDENTIFIER
                                            int alt23 = 2;
                                            int LA23_0 = input.LA(1);

                                            if ((LA23_0 == AS))
                                            {
                                                alt23 = 1;
                                            }
                                            switch (alt23)
                                            {
                                                case 1:
                                                    {
                                                        Match(input, AS, FOLLOW_AS_in_fromElement514);

                                                    }
                                                    break;

                                            }

                                            alias = (IToken)Match(input, IDENTIFIER, FOLLOW_IDENTIFIER_in_fromElement521);
                                            // The alias token is stored on the element so
                                            // AddToScope calls in the callers can register the
                                            // element under it.
                                            retval.result.AliasToken = alias;

                                        }
                                        break;

                                }

                            }
                            break;
                        case 2:
                            {
                                // Oql.g:254:4: {...}? subQuery[scope] ( ( AS )? alias= IDENTIFIER )?
                                PushFollow(FOLLOW_subQuery_in_fromElement532);
                                // Subqueries are parsed with the scope passed in, so they can see
                                // the outer names visible at this point.
                                subQuery17 = subQuery(scope);

                                state._fsp--;

                                retval.result = subQuery17 != null ? subQuery17.result : default(SubQuery);
                                // Oql.g:256:3: ( ( AS )? alias= IDENTIFIER )?
                                int alt26 = 2;
                                int LA26_0 = input.LA(1);

                                // Subquery aliases follow the same AS-optional rule as table
                                // aliases.
                                if (((LA26_0 >= AS && LA26_0 <= IDENTIFIER)))
                                {
                                    alt26 = 1;
                                }
                                switch (alt26)
                                {
                                    case 1:
                                        {
                                            // Oql.g:257:3: ( AS )? alias= IDENTIFIER
                                            int alt25 = 2;
                                            int LA25_0 = input.LA(1);

                                            if ((LA25_0 == AS))
                                            {
                                                alt25 = 1;
                                            }
                                            switch (alt25)
                                            {
                                                case 1:
                                                    {
                                                        Match(input, AS, FOLLOW_AS_in_fromElement542);

                                                    }
                                                    break;

                                            }

                                            alias2 = (IToken)Match(input, IDENTIFIER, FOLLOW_IDENTIFIER_in_fromElement549);
                                            retval.result.AliasToken = alias2;

                                        }
                                        break;

                                }

                            }
                            break;
                    }

                    retval.Stop = input.LT(-1);

                    // The range spans the table or subquery together with its alias.
                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                }
            }
            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }

        // $ANTLR start "table"
        // Oql.g:264:1: table[OqlScope scope] returns [Table result] : pathIdentifier[scope] ;
        public table_return table(OqlScope scope)
        {
            // Wraps a dotted path identifier as a Table node and records its source range.
            table_return retval = new table_return();
            retval.Start = input.LT(1);

            pathIdentifier_return pathIdentifier18 = default(pathIdentifier_return);

            try
            {
                {
                    PushFollow(FOLLOW_pathIdentifier_in_table580);
                    pathIdentifier18 = pathIdentifier(scope);

                    state._fsp--;

                    // The Table is built from whatever pathIdentifier returned, which may be
                    // default(PathIdentifier) if that return object is null.
                    retval.result = new Table(pathIdentifier18 != null ? pathIdentifier18.result : default(PathIdentifier));
                    retval.Stop = input.LT(-1);

                    // The range covers only the path tokens; an alias is included by the enclosing
                    // fromElement range instead.
                    retval.result.Range = new TextRange(((IToken)(retval.Start)).Line, ((IToken)(retval.Start)).CharPositionInLine,
		                 input.ToString(((IToken)retval.Start), input.LT(-1)).Length
		              );
                }
            }

            catch (RecognitionException re)
            {
                ReportError(re);
                Recover(input, re);
            }
            return retval;
        }
    }
}
