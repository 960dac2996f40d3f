/*
 * Recursive-descent rules of the OQL parser for subqueries, query-method calls, joins, WHERE,
 * GROUP BY with HAVING, ORDER BY, LIMIT, OFFSET and the entry point for boolean expressions. Most
 * rules record their first token, choose an alternative by peeking at the next token type with
 * LA(1), call sub-rules between PushFollow and a _fsp decrement, build an AST node, and set its
 * TextRange from the span of consumed tokens. The clause rules that take part in autocompletion
 * push a state when autocompletion is enabled, and pop it afterwards only if IsAfter accepts the
 * last consumed token. Each rule catches RecognitionException, reports it and recovers in place,
 * so callers get back a partly filled result instead of an exception.
 */
namespace Zenranix.Modeler.DataStorage.Oql {
using Antlr.Runtime;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

public partial class OqlParser : Parser {

    // $ANTLR start "subQuery"
    public OqlParser.subQuery_return subQuery(OqlScope scope) {
        // A subquery is either a parenthesized union query or a direct query-method call, and
        // result holds whichever AST node the chosen branch built.
        OqlParser.subQuery_return retval = new OqlParser.subQuery_return();
        retval.Start = input.LT(1);
        OqlParser.unionQuery_return unionQuery7 = default(OqlParser.unionQuery_return);
        OqlParser.oqlQueryCall_return oqlQueryCall8 = default(OqlParser.oqlQueryCall_return);
        try {
            // One token of lookahead decides the branch. LPAREN picks the parenthesized union, and
            // IDENTIFIER or QUOTED_IDENTIFIER picks a method call such as q.find(). Any other
            // token throws NoViableAltException, which the catch below reports and recovers from.
            int alt1 = 2;
            int LA1_0 = input.LA(1);
            if ((LA1_0 == LPAREN))
            {
                alt1 = 1;
            }
            else if ((LA1_0 == IDENTIFIER || LA1_0 == QUOTED_IDENTIFIER))
            {
                alt1 = 2;
            }
            else
            {
                throw new NoViableAltException("", LEFT, 0, input);
            }
            switch (alt1) {
                case 1 :
                    Match(input, LPAREN, FOLLOW_LPAREN_in_subQuery605);
                    
                    // PushFollow records the follow set that unionQuery uses for error recovery,
                    // and the _fsp decrement after the call pops it again. Each push must be
                    // paired with one decrement, or the follow stack goes out of step for every
                    // later rule.
                    PushFollow(FOLLOW_unionQuery_in_subQuery607);
                    unionQuery7 = this.unionQuery(scope);
                    
                    state._fsp--;

                    // Here, what we matched: 'unionQuery' within parentheses
                    Match(input, RPAREN, FOLLOW_RPAREN_in_subQuery610);

                    retval.result = ((unionQuery7 != null)?unionQuery7.result:default(UnionQuery));

                    break;

                case 2 :
                    PushFollow(FOLLOW_oqlQueryCall_in_subQuery617);
                    oqlQueryCall8 = this.oqlQueryCall(scope);
                    
                    state._fsp--;

                    // If oqlQueryCall recovered and returned nothing, result stays at its default
                    // and no range is set below.
                    retval.result = ((oqlQueryCall8 != null)?oqlQueryCall8.result:default(OqlQueryCall));

                    break;

            }
            // LT(-1) is the last token this rule consumed, so Stop marks the end of the subquery,
            // including the closing parenthesis in the first branch.
            retval.Stop = input.LT(-1);

            // Range starts at the first token's line and column and its length is the character
            // count of the text from the first to the last consumed token, so a subquery "(a.b())"
            // spanning seven characters yields length 7. If recognition failed inside a nested
            // rule that recovered, result may be null here, in which case no range is set.
            if (retval.result != null)
                retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
        }
        catch (RecognitionException ex)
        {
          // Recover consumes tokens until it reaches a resynchronization point. The rule then
          // returns normally with whatever result was assigned before the failure.
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "subQuery"


    // $ANTLR start "oqlQueryCall"
    public OqlParser.oqlQueryCall_return oqlQueryCall(OqlScope scope) {
        // Parses var.method(args), where both names may be plain or quoted identifiers. The
        // argument list may be empty or hold arithmetic expressions separated by commas.
        OqlParser.oqlQueryCall_return retval = new OqlParser.oqlQueryCall_return();
        retval.Start = input.LT(1);
        IToken var = null;
        IToken method = null;
        OqlParser.arithmeticExpr_return e1 = default(OqlParser.arithmeticExpr_return);

        OqlParser.arithmeticExpr_return e2 = default(OqlParser.arithmeticExpr_return);

        try {
            // The token is captured before the set check so the AST node can keep it. Consuming it
            // by hand also clears errorRecovery, as a successful Match would.
            var = (IToken)input.LT(1);
            if ( input.LA(1) == IDENTIFIER || input.LA(1) == QUOTED_IDENTIFIER )
            {
                input.Consume();
                state.errorRecovery = false;
            }
            else
            {
                // A token outside the identifier set raises MismatchedSetException before anything
                // else is consumed, and the catch handles it.
                MismatchedSetException mse = new MismatchedSetException(null, input);
                throw mse;
            }

            // A dot must separate the two names, so input such as 'a b()' fails here.
            Match(input, DOT, FOLLOW_DOT_in_oqlQueryCall656);
            method = (IToken)input.LT(1);
            if ( input.LA(1) == IDENTIFIER || input.LA(1) == QUOTED_IDENTIFIER )
            {
                input.Consume();
                state.errorRecovery = false;
            }
            else
            {
                MismatchedSetException mse = new MismatchedSetException(null, input);
                throw mse;
            }
            Match(input, LPAREN, FOLLOW_LPAREN_in_oqlQueryCall672);
            // The node is created right after the opening parenthesis so that each argument can be
            // appended to its Arguments list as soon as it is parsed.
            retval.result = new OqlQueryCall( var, method );
            int alt7 = 2;
            int LA7_0 = input.LA(1);
            // This token set lists the tokens that can begin an arithmeticExpr. For any other
            // token, such as RPAREN in q.all(), alt7 stays 2 and no arguments are parsed.
            if ( LA7_0 == 12 || LA7_0 == 14 || LA7_0 == 16 || LA7_0 == 33 || LA7_0 == 37 || LA7_0 == 40 ||
                 (LA7_0 >= REAL && LA7_0 <= CAST) || (LA7_0 >= COALESCE && LA7_0 <= DATEDIFF) ||
                 (LA7_0 >= ROUND && LA7_0 <= CASE) || LA7_0 == MINUS )
            {
                alt7 = 1;
            }
            switch (alt7) {
                case 1 :
                    PushFollow(FOLLOW_arithmeticExpr_in_oqlQueryCall689);
                    e1 = this.arithmeticExpr(scope);
                    
                    state._fsp--;

                    // If arithmeticExpr recovered and returned nothing, a default value is added
                    // in its place, so the list still has one entry per argument seen.
                    retval.result.Arguments.Add(((e1 != null)?e1.result:default));
                    // The loop runs once per COMMA. For q.get(1, x, 2), e1 supplies the first
                    // argument and the loop runs twice, which leaves three Arguments.
                    while (true)
                    {
                        int alt6 = 2;
                        int LA6_0 = input.LA(1);
                        if ((LA6_0 == COMMA))
                        {
                            alt6 = 1;
                        }
                        if (alt6 != 1)
                        {
                            break;
                        }
                        Match(input, COMMA, FOLLOW_COMMA_in_oqlQueryCall699);
                        PushFollow(FOLLOW_arithmeticExpr_in_oqlQueryCall705);
                        e2 = this.arithmeticExpr(scope);
                        state._fsp--;

                        retval.result.Arguments.Add(((e2 != null)?e2.result:default));
                    }

                    break;

            }

            Match(input, RPAREN, FOLLOW_RPAREN_in_oqlQueryCall720);

            retval.Stop = input.LT(-1);

            // The range runs from var through the closing parenthesis. For a.b(1) that is 6
            // characters starting at the column of a.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "oqlQueryCall"


    // $ANTLR start "join"
    public OqlParser.join_return join(OqlScope scope) {
        OqlParser.join_return retval = new OqlParser.join_return();
        retval.Start = input.LT(1);
        OqlParser.fromElement_return fromElement9 = default(OqlParser.fromElement_return);
        OqlParser.fromElement_return fromElement10 = default(OqlParser.fromElement_return);
        JoinType? joinType11 = default(JoinType?);
        OqlParser.expr_return expr12 = default(OqlParser.expr_return);
        // scope0 is a copy of the incoming scope, taken before any tokens are parsed. In
        // autocompletion mode the joined element is added to this copy, while PostProcess runs
        // against the original scope. The ON condition is always parsed with scope0.
        OqlScope scope0 = scope.GetCopy();
        try {
            {
            // A comma introduces a cross join, and tokens in the ranges INNER to LEFT or RIGHT to
            // FULL start an explicit join type. Any other token throws NoViableAltException.
            int alt10 = 2;
            int LA10_0 = input.LA(1);
            if ((LA10_0 == COMMA))
            {
                alt10 = 1;
            }
            else if (((LA10_0 >= INNER && LA10_0 <= LEFT) || (LA10_0 >= RIGHT && LA10_0 <= FULL)))
            {
                alt10 = 2;
            }
            else
            {
                NoViableAltException nvae_d10s0 =
                    new NoViableAltException("", WHERE, 0, input);

                throw nvae_d10s0;
            }
            switch (alt10) {
                case 1 :
                    Match(input, COMMA, FOLLOW_COMMA_in_join747);
                    
                    // The FromClauseState is pushed before fromElement is parsed, so it is on the
                    // autocompletion stack while the element's tokens are consumed.
                    if (autoCompletionEnabled) {
                      this.autoCompletion.Push(new FromClauseState(this.context, scope));
                    }
                    
                    PushFollow(FOLLOW_fromElement_in_join759);
                    fromElement9 = this.fromElement(scope);
                    
                    state._fsp--;

                    // A comma-separated element becomes a JoinElement with JoinType.Cross. This
                    // branch never assigns a Condition.
                    retval.result = new JoinElement(JoinType.Cross, ((fromElement9 != null)?fromElement9.result:default(FromElement)));

                    // From elements are post-processed and registered in scope0 only when
                    // autocompletion is enabled.
                    if (autoCompletionEnabled) {
                        ((fromElement9 != null)?fromElement9.result:default(FromElement)).PostProcess(this.context, scope);
                        ((fromElement9 != null)?fromElement9.result:default(FromElement)).AddToScope(this.context, scope0);
                    }

                    break;
                case 2 :
                    PushFollow(FOLLOW_joinType_in_join769);
                    joinType11 = this.joinType();
                    
                    state._fsp--;
                    
                    if (autoCompletionEnabled) {
                      this.autoCompletion.Push(new FromClauseState(this.context, scope));
                    }
                    
                    PushFollow(FOLLOW_fromElement_in_join781);
                    fromElement10 = this.fromElement(scope);

                    state._fsp--;

                    // joinType returns null after it recovers from an error; the default join
                    // type is then used so the element is still built.
                    retval.result = new JoinElement(joinType11.GetValueOrDefault(), ((fromElement10 != null)?fromElement10.result:default(FromElement)));

                    // PostProcess uses the original scope, but AddToScope writes into the copy, so
                    // the ON condition parsed next against scope0 can see the element that was
                    // just joined.
                    if (autoCompletionEnabled) {
                        ((fromElement10 != null)?fromElement10.result:default(FromElement)).PostProcess(this.context, scope);
                        ((fromElement10 != null)?fromElement10.result:default(FromElement)).AddToScope(this.context, scope0);
                    }

                    // ON is optional. Without it, the explicit join leaves Condition unassigned.
                    int alt8 = 2;
                    int LA8_0 = input.LA(1);
                    if ((LA8_0 == ON))
                    {
                        alt8 = 1;
                    }
                    switch (alt8) {
                        case 1 :
                            Match(input, ON, FOLLOW_ON_in_join795);
                    	    
                    	    // A ScopeState over scope0 is pushed before the condition is parsed,
                    	    // pairing the autocompletion context with the same scope that expr
                    	    // receives.
                    	    if (autoCompletionEnabled) {
                    	      this.autoCompletion.Push(new ScopeState(this.context, scope0));
                    	    }
                    	    
                            PushFollow(FOLLOW_expr_in_join805);
                            expr12 = this.expr(scope0);
                            
                            state._fsp--;
                            
                            retval.result.Condition = ((expr12 != null)?expr12.result:default);
                            
                            if (autoCompletionEnabled) {
                              // A null expr12 passes a null token to IsAfter. The ScopeState is
                              // popped only when IsAfter returns true.
                              bool isAfter = IsAfter(((expr12 != null) ? ((IToken)expr12.Stop) : null));
                              if (isAfter) {
                                this.autoCompletion.Pop();
                              }
                            }

                    	    break;

                    }

                    break;

            }

            }

            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            
            // This second check uses the join's own stop token. With two pushes in the ON path,
            // this pop removes whatever is on top at that point, which is the FromClauseState if
            // the ScopeState was already popped.
            if (autoCompletionEnabled && IsAfter(((IToken)retval.Stop))) {
              this.autoCompletion.Pop();
            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "join"


    // $ANTLR start "joinType"
    public JoinType? joinType() {
        // Returns the join kind, or null when no alternative matched and the error was recovered.
        JoinType? result = default(JoinType?);
        try {
            // The four alternatives are keyed on the first token. Both INNER and JOIN select the
            // inner-join path because INNER is optional there.
            int alt14 = 4;
            switch (input.LA(1)) {
            case INNER:
            case JOIN:
            	{
                alt14 = 1;
                }
                break;
            case LEFT:
            	{
                alt14 = 2;
                }
                break;
            case RIGHT:
            	{
                alt14 = 3;
                }
                break;
            case FULL:
            	{
                alt14 = 4;
                }
                break;
            default:
            	{
                	NoViableAltException nvae_d14s0 =
                	    new NoViableAltException("", ASC, 0, input);

                	throw nvae_d14s0;
                }
            }

            switch (alt14) 
            {
                case 1 :
                    // 'INNER JOIN' and a bare 'JOIN' both yield JoinType.Inner, since INNER is
                    // matched only when present.
                    int alt11 = 2;
                    int LA11_0 = input.LA(1);
                    if ((LA11_0 == INNER))
                    {
                        alt11 = 1;
                    }
                    switch (alt11) 
                    {
                        case 1 :
                            Match(input,INNER,FOLLOW_INNER_in_joinType831); 

                            break;

                    }

                    Match(input,JOIN,FOLLOW_JOIN_in_joinType834); 
                    result = JoinType.Inner;

                    break;
                case 2 :
                    Match(input,LEFT,FOLLOW_LEFT_in_joinType843); 
                    // OUTER is optional here, so 'LEFT JOIN' and 'LEFT OUTER JOIN' both give
                    // JoinType.Left. The RIGHT and FULL branches follow the same shape.
                    int alt12 = 2;
                    int LA12_0 = input.LA(1);
                    if ((LA12_0 == OUTER))
                    {
                        alt12 = 1;
                    }
                    switch (alt12) 
                    {
                        case 1 :
                            Match(input,OUTER,FOLLOW_OUTER_in_joinType845); 

                            break;

                    }

                    Match(input,JOIN,FOLLOW_JOIN_in_joinType848); 
                    result = JoinType.Left;

                    break;
                case 3 :
                    Match(input,RIGHT,FOLLOW_RIGHT_in_joinType855); 
                    int alt13 = 2;
                    int LA13_0 = input.LA(1);
                    if ((LA13_0 == OUTER))
                    {
                        alt13 = 1;
                    }
                    switch (alt13) 
                    {
                        case 1 :
                            Match(input,OUTER,FOLLOW_OUTER_in_joinType857); 

                            break;

                    }

                    Match(input,JOIN,FOLLOW_JOIN_in_joinType860); 
                    result = JoinType.Right;

                    break;
                case 4 :
                    Match(input,FULL,FOLLOW_FULL_in_joinType867); 
                    int alt15 = 2;
                    int LA15_0 = input.LA(1);
                    if ((LA15_0 == OUTER))
                    {
                        alt15 = 1;
                    }
                    switch (alt15) 
                    {
                        case 1 :
                            Match(input,OUTER,FOLLOW_OUTER_in_joinType869); 

                            break;

                    }

                    Match(input,JOIN,FOLLOW_JOIN_in_joinType872); 
                    // FULL, with or without OUTER, maps to JoinType.Outer.
                    result = JoinType.Outer;

                    break;

            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return result;
    }
    // $ANTLR end "joinType"


    // $ANTLR start "whereClause"
    public OqlParser.whereClause_return whereClause(OqlScope scope) {
        // Matches WHERE followed by a single expr and wraps the expression in a WhereClause.
        OqlParser.whereClause_return retval = new OqlParser.whereClause_return();
        retval.Start = input.LT(1);
        OqlParser.expr_return expr13 = default(OqlParser.expr_return);
        try {
            Match(input, WHERE, FOLLOW_WHERE_in_whereClause899);
            
            // The ScopeState is pushed after the keyword is matched, so it is present while the
            // condition is parsed. It is popped below only when IsAfter accepts the clause's last
            // token.
            if (autoCompletionEnabled) {
              this.autoCompletion.Push(new ScopeState(this.context, scope));
            }
            
            PushFollow(FOLLOW_expr_in_whereClause907);
            expr13 = this.expr(scope);
            
            state._fsp--;

            // If expr recovered, the WhereClause still exists but wraps a default value.
            retval.result = new WhereClause(((expr13 != null)?expr13.result:default));

            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            
            if (autoCompletionEnabled) {
              bool isAfter = IsAfter(((IToken)retval.Stop));
              if (isAfter) {
                this.autoCompletion.Pop();
              }
            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "whereClause"


    // $ANTLR start "groupByClause"
    public OqlParser.groupByClause_return groupByClause(OqlScope scope) {
        // Matches GROUP BY, one or more arithmetic expressions separated by commas, and an
        // optional HAVING clause. Each expression is appended to result.Expressions in source
        // order.
        OqlParser.groupByClause_return retval = new OqlParser.groupByClause_return();
        retval.Start = input.LT(1);
        OqlParser.arithmeticExpr_return e1 = default(OqlParser.arithmeticExpr_return);

        OqlParser.arithmeticExpr_return e2 = default(OqlParser.arithmeticExpr_return);

        OqlParser.havingClause_return havingClause14 = default(OqlParser.havingClause_return);

        try {
            Match(input, GROUP, FOLLOW_GROUP_in_groupByClause936);
            Match(input, BY, FOLLOW_BY_in_groupByClause938);
            
            if (autoCompletionEnabled) {
              this.autoCompletion.Push(new ScopeState(this.context, scope));
            }
            
            PushFollow(FOLLOW_arithmeticExpr_in_groupByClause950);
            e1 = this.arithmeticExpr(scope);
            
            state._fsp--;

            retval.result.Expressions.Add(((e1 != null)?e1.result:default));
            
            // For GROUP BY a, b, c, e1 supplies a and the loop adds b and c, one per COMMA. The
            // loop stops at the first token that is not a comma.
            while (true)
            {
                int alt15 = 2;
                int LA15_0 = input.LA(1);
                if ((LA15_0 == COMMA))
                {
                    alt15 = 1;
                }
                if (alt15 != 1)
                {
                    break;
                }
            	Match(input, COMMA, FOLLOW_COMMA_in_groupByClause959);
            	PushFollow(FOLLOW_arithmeticExpr_in_groupByClause965);
            	e2 = this.arithmeticExpr(scope);
            	state._fsp--;

            	retval.result.Expressions.Add(((e2 != null)?e2.result:default));
            }

            // HAVING is attempted only when it is the very next token, and the parsed clause is
            // stored on the Having property.
            int alt16 = 2;
            int LA16_0 = input.LA(1);
            if ((LA16_0 == HAVING))
            {
                alt16 = 1;
            }
            switch (alt16) {
                case 1 :
                    PushFollow(FOLLOW_havingClause_in_groupByClause977);
                    havingClause14 = this.havingClause(scope);
                    
                    state._fsp--;

                    retval.result.Having = ((havingClause14 != null)?havingClause14.result:default(HavingClause));

                    break;

            }
            
            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            
            // Because havingClause is parsed before this check, Stop may be the last token of the
            // HAVING condition rather than the last grouping expression.
            if (autoCompletionEnabled) {
              bool isAfter = IsAfter(((IToken)retval.Stop));
              if (isAfter) {
                this.autoCompletion.Pop();
              }
            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "groupByClause"


    // $ANTLR start "havingClause"
    public OqlParser.havingClause_return havingClause(OqlScope scope) {
        // Same shape as whereClause: the HAVING keyword, a ScopeState push when autocompletion is
        // on, one expr, and a conditional pop.
        OqlParser.havingClause_return retval = new OqlParser.havingClause_return();
        retval.Start = input.LT(1);
        OqlParser.expr_return expr15 = default(OqlParser.expr_return);
        try {
            Match(input, HAVING, FOLLOW_HAVING_in_havingClause1005);
            
            if (autoCompletionEnabled) {
              this.autoCompletion.Push(new ScopeState(this.context, scope));
            }
            
            PushFollow(FOLLOW_expr_in_havingClause1013);
            expr15 = this.expr(scope);
            
            state._fsp--;

            retval.result = new HavingClause(((expr15 != null)?expr15.result:default));

            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            
            if (autoCompletionEnabled) {
              bool isAfter = IsAfter(((IToken)retval.Stop));
              if (isAfter) {
                this.autoCompletion.Pop();
              }
            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "havingClause"


    // $ANTLR start "orderByClause"
    public OqlParser.orderByClause_return orderByClause(OqlScope scope) {
        // Matches ORDER BY followed by one or more orderByElement entries separated by commas,
        // appended to result.Elements in order.
        OqlParser.orderByClause_return retval = new OqlParser.orderByClause_return();
        retval.Start = input.LT(1);
        OqlParser.orderByElement_return e1 = default(OqlParser.orderByElement_return);

        OqlParser.orderByElement_return e2 = default(OqlParser.orderByElement_return);

        try {
            Match(input, ORDER, FOLLOW_ORDER_in_orderByClause1041);
            Match(input, BY, FOLLOW_BY_in_orderByClause1043);
            
            if (autoCompletionEnabled) {
              this.autoCompletion.Push(new ScopeState(this.context, scope));
            }
            
            PushFollow(FOLLOW_orderByElement_in_orderByClause1055);
            e1 = this.orderByElement(scope);
            
            state._fsp--;

            retval.result.Elements.Add(((e1 != null)?e1.result:default(OrderByElement)));
            
            // ORDER BY x DESC, y produces two elements, because the loop runs once for the single
            // COMMA.
            while (true)
            {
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
            	Match(input, COMMA, FOLLOW_COMMA_in_orderByClause1064);
            	PushFollow(FOLLOW_orderByElement_in_orderByClause1070);
            	e2 = this.orderByElement(scope);
            	state._fsp--;

            	retval.result.Elements.Add(((e2 != null)?e2.result:default(OrderByElement)));
            }

            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            
            if (autoCompletionEnabled) {
              bool isAfter = IsAfter(((IToken)retval.Stop));
              if (isAfter) {
                this.autoCompletion.Pop();
              }
            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "orderByClause"


    // $ANTLR start "orderByElement"
    public OqlParser.orderByElement_return orderByElement(OqlScope scope) {
        // Parses a column expression followed by an optional ASC or DESC direction.
        OqlParser.orderByElement_return retval = new OqlParser.orderByElement_return();
        retval.Start = input.LT(1);
        OqlParser.columnExpr_return c = default(OqlParser.columnExpr_return);
        OrderByType? orderByType16 = default(OrderByType?);
        try {
            PushFollow(FOLLOW_columnExpr_in_orderByElement1098);
            c = this.columnExpr(scope);
            state._fsp--;
            // The element is built before the direction is read so that the direction can be
            // assigned onto it afterwards.
            retval.result = new OrderByElement( ((c != null)?c.result:null) );
            int alt18 = 2;
            int LA18_0 = input.LA(1);
            // ASC to DESC is a token range. When neither token follows, Type is never assigned and
            // keeps whatever value OrderByElement starts with.
            if ( ((LA18_0 >= ASC && LA18_0 <= DESC)) )
            {
                alt18 = 1;
            }
            switch (alt18) {
                case 1 :
                    PushFollow(FOLLOW_orderByType_in_orderByElement1107);
                    orderByType16 = this.orderByType();
                    state._fsp--;

                    retval.result.Type =  orderByType16.Value;
                    
                    break;

            }
            
            retval.Stop = input.LT(-1);

            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "orderByElement"


    // $ANTLR start "orderByType"
    public OrderByType? orderByType() {
        // ASC maps to Ascending and DESC to Descending. Any other token throws
        // NoViableAltException, and after recovery the method returns null.
        OrderByType? result = default(OrderByType?);
        try {
            int alt19 = 2;
            int LA19_0 = input.LA(1);
            if ((LA19_0 == ASC))
            {
                alt19 = 1;
            }
            else if ((LA19_0 == DESC))
            {
                alt19 = 2;
            }
            else
            {
                NoViableAltException nvae_d19s0 =
                    new NoViableAltException("", NOT, 0, input);

                throw nvae_d19s0;
            }
            switch (alt19) {
                case 1 :
                    Match(input,ASC,FOLLOW_ASC_in_orderByType1127); 
                    result = OrderByType.Ascending;

                    break;
                case 2 :
                    Match(input,DESC,FOLLOW_DESC_in_orderByType1135); 
                    result = OrderByType.Descending;

                    break;

            }
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return result;
    }
    // $ANTLR end "orderByType"


    // $ANTLR start "limitClause"
    public void limitClause(UnionQuery query) {
        // Unlike the other rules, this one returns no node and writes directly into the given
        // UnionQuery. For example, LIMIT 10 sets query.Limit to 10.
        IToken NATURAL17 = null;

        try {
            Match(input, LIMIT, FOLLOW_LIMIT_in_limitClause1153);
            NATURAL17 = (IToken)Match(input, NATURAL, FOLLOW_NATURAL_in_limitClause1155);
            // int.Parse throws OverflowException for a NATURAL above Int32.MaxValue. That is not a
            // RecognitionException, so it passes out of this method uncaught.
            query.Limit = int.Parse(NATURAL17.Text);
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
    }
    // $ANTLR end "limitClause"


    // $ANTLR start "offsetClause"
    public void offsetClause(UnionQuery query) {
        IToken NATURAL18 = null;

        try {
            Match(input, OFFSET, FOLLOW_OFFSET_in_offsetClause1170);
            NATURAL18 = (IToken)Match(input, NATURAL, FOLLOW_NATURAL_in_offsetClause1172);
            // OFFSET 20 sets query.Offset to 20, with the number parsed the same way as the limit.
            query.Offset = int.Parse(NATURAL18.Text);
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
    }
    // $ANTLR end "offsetClause"


    // $ANTLR start "expr"
    public OqlParser.expr_return expr(OqlScope scope) {
        // Entry point for boolean expressions. It delegates to andOrExpr, then sets result.Range
        // from this rule's own Start and last token, replacing any range already on the node.
        OqlParser.expr_return retval = new OqlParser.expr_return();
        retval.Start = input.LT(1);
        OqlParser.andOrExpr_return aOrE = default(OqlParser.andOrExpr_return);
        try {
            PushFollow(FOLLOW_andOrExpr_in_expr1203);
            aOrE = this.andOrExpr(scope);
            state._fsp--;

            retval.result = ((aOrE != null)?aOrE.result:null);

            retval.Stop = input.LT(-1);

            // After a recovered error in andOrExpr, result can be null and no range is set.
            if (retval.result != null)
                retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, this.input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
        }
        catch (RecognitionException ex)
        {
          ReportError(ex);
          Recover(input,ex);
        }
        finally
        {
        }
        return retval;
    }
    // $ANTLR end "expr"
}
}
