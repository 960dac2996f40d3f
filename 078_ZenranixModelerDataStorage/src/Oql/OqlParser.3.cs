/*
 * Parses OQL boolean and scalar expressions from the ANTLR token stream and builds AST nodes from
 * them, using recursive-descent rules. Control descends andOrExpr → notExpr → predicateExpr →
 * comparisonExpr → arithmeticExpr → unaryExpr → primaryExpr, and each level either left-folds the
 * nodes from the level below or wraps one of them, so operator precedence comes from the depth of
 * the nesting. predicateExpr passes its left operand to likeClause, inClause or isNullClause, each
 * of which builds a node around it; literals and variables end up in literalOrVariableExpr. The
 * rules share the parser's input stream and its follow stack, and most of them record the source
 * span of their result in its Range. When autoCompletionEnabled is set, comparisonExpr also pushes
 * auto-completion state for its right operand.
 */
using Antlr.Runtime;
using RuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;
using ParserRuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;

namespace Zenranix.Modeler.DataStorage.Oql
{
	public partial class OqlParser : Parser
	{
	/// <summary>
	/// Return scope for andOrExpr. Start and Stop, from the ANTLR base scope, bound the tokens the
	/// rule consumed and feed the Range computation, and result holds the AST node, which stays
	/// null if the rule fails before assigning it.
	/// </summary>
	public class andOrExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "andOrExpr"
	// andOrExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : b= notExpr[scope] ( c= andOrOperator n= notExpr[scope] )* ;
	public OqlParser.andOrExpr_return andOrExpr(OqlScope scope)
	{
		// Parses one or more notExpr operands joined by AND or OR and folds them to the left, so
		// both operators share one precedence level: a AND b OR c becomes an OR node whose left
		// child is the AND node of a and b.
		OqlParser.andOrExpr_return retval = new OqlParser.andOrExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.notExpr_return b = default(OqlParser.notExpr_return);

		OqlParser.andOrOperator_return c = default(OqlParser.andOrOperator_return);

		OqlParser.notExpr_return n = default(OqlParser.notExpr_return);

		try 
    	{
			// PushFollow records where parsing may resume if the operand fails, and the matching
			// state._fsp-- after the call pops that entry again; dropping either side would leave
			// the follow stack out of step for every later rule.
			PushFollow(FOLLOW_notExpr_in_andOrExpr1232);
			b = notExpr(scope);
			state._fsp--;
			// With a single operand the result is that operand's node itself, with no BinaryExpr
			// around it.
			retval.result = b != null ? b.result : default;
			while (true)
			{
				int alt72 = 2;
				int LA72_0 = input.LA(1);
				// One range test covers both AND and OR, so it depends on the token numbering: any
				// token type numbered between them would also enter the loop.
				if ( ((LA72_0 >= AND && LA72_0 <= OR)) ) 
				{
					alt72 = 1;
				}
				if (alt72 != 1)
				{
					break;
				}
				// Oql.g:620:7: c= andOrOperator n= notExpr[scope]
				PushFollow(FOLLOW_andOrOperator_in_andOrExpr1245);
				// andOrOperator consumes the operator token, and its Start and Stop tokens supply
				// the operator text used below.
				c = andOrOperator();
				state._fsp--;
				PushFollow(FOLLOW_notExpr_in_andOrExpr1251);
				n = notExpr(scope);
				state._fsp--;
				// Each pass puts the result built so far in as the left child, which makes the
				// chain left-associative; the operator text is the source text of the operator's
				// tokens.
				retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.BinaryExpr(c != null ? input.ToString((IToken) c.Start, (IToken) c.Stop) : default(string), retval.result, n != null ? n.result : default);
			}

			((RuleReturnScope) retval).Stop = input.LT(-1);
			// The Range holds the source line and column of the first token plus the length of the
			// text up to the last consumed token. Without an operator the node is the one notExpr
			// returned, so the span is rewritten unchanged; with operators the new BinaryExpr gets
			// the whole span.
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

		}
		catch (RecognitionException re)
		{
			// On a syntax error, the error is reported and Recover skips input to resynchronise;
			// the scope is still returned, with Stop unset and result holding whatever was built
			// before the failure.
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "andOrExpr"

	public class notExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "notExpr"
	// Oql.g:628:1: notExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : ( NOT )? p= predicateExpr[scope] ;
	public OqlParser.notExpr_return notExpr(OqlScope scope)
	{
		// Parses at most one NOT in front of a predicate. NOT NOT x is not accepted, because
		// predicateExpr has no alternative starting with NOT and raises a recognition error for
		// it.
		OqlParser.notExpr_return retval = new OqlParser.notExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.predicateExpr_return p = default(OqlParser.predicateExpr_return);

		// notSet remembers that NOT was matched, so the wrapping can happen once the predicate
		// node exists.
		bool notSet = false;
		try 
    	{
			// Oql.g:629:7: ( ( NOT )? p= predicateExpr[scope] )
			// Oql.g:629:10: ( NOT )? p= predicateExpr[scope]
			{
			// Oql.g:629:10: ( NOT )?
			int alt73 = 2;
			int LA73_0 = input.LA(1);
			if ( (LA73_0 == NOT) )
			{
				alt73 = 1;
			}
			switch (alt73) 
			{
			    case 1 :
			        // Oql.g:629:10: NOT
			        {
			        	Match(input, NOT, FOLLOW_NOT_in_notExpr1287);
			        	notSet = true;

			        }
			        break;

			}

			PushFollow(FOLLOW_predicateExpr_in_notExpr1300);
			p = predicateExpr(scope);
			state._fsp--;
			retval.result = p != null ? p.result : default;
			if(notSet) {
				// A leading NOT wraps the whole predicate, so NOT a LIKE b becomes a UnaryExpr
				// over a LikeExpr, whereas a NOT LIKE b sets the Not flag on the LikeExpr itself.
				retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.UnaryExpr("NOT",retval.result);
			}
			}

			((RuleReturnScope) retval).Stop = input.LT(-1);
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "notExpr"

	public class predicateExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "predicateExpr"
	// Oql.g:638:1: predicateExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : (c= comparisonExpr[scope] ( likeClause[$c.result] | inClause[$c.result, scope] | isNullClause[$c.result] )? | e= existsExpr[scope] );
	public OqlParser.predicateExpr_return predicateExpr(OqlScope scope)
	{
		// Chooses between a comparison, optionally extended by a LIKE, IN or IS NULL clause, and
		// an EXISTS test. The clause rules receive the comparison node and return a new node that
		// contains it, and that new node replaces the result.
		OqlParser.predicateExpr_return retval = new OqlParser.predicateExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.comparisonExpr_return c = default(OqlParser.comparisonExpr_return);

		Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr _likeClause112 = default(Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr);

		Zenranix.Modeler.DataStorage.Oql.Ast.InExpr _inClause113 = default(Zenranix.Modeler.DataStorage.Oql.Ast.InExpr);

		Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr _isNullClause114 = default(Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr);

		Zenranix.Modeler.DataStorage.Oql.Ast.Expr _existsExpr115 = default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

		try 
    	{
			// Oql.g:639:7: (c= comparisonExpr[scope] ( likeClause[$c.result] | inClause[$c.result, scope] | isNullClause[$c.result] )? | e= existsExpr[scope] )
			int alt79 = 2;
			int LA79_0 = input.LA(1);
			// The first token decides the path. Any token that can start an operand selects the
			// comparison, EXISTS selects existsExpr, and anything else raises
			// NoViableAltException, which the catch below reports, leaving result null.
			if ( (LA79_0 == SELECT || LA79_0 == LPAREN || LA79_0 == FROM || LA79_0 == NATURAL || LA79_0 == PLUS || LA79_0 == NULL || (LA79_0 >= REAL && LA79_0 <= CAST) || (LA79_0 >= COALESCE && LA79_0 <= DATEDIFF) || (LA79_0 >= ROUND && LA79_0 <= CASE) || LA79_0 == MINUS) )
			{
				alt79 = 1;
			}
			else if ( (LA79_0 == EXISTS) )
			{
				alt79 = 2;
			}
			else 
			{
				NoViableAltException nvae_d79s0 =
					new NoViableAltException("", 39, 0, input);

				throw nvae_d79s0;
			}
			switch (alt79) 
			{
			    case 1 :
			        // Oql.g:639:10: c= comparisonExpr[scope] ( likeClause[$c.result] | inClause[$c.result, scope] | isNullClause[$c.result] )?
			        {
			        	PushFollow(FOLLOW_comparisonExpr_in_predicateExpr1331);
			        	c = comparisonExpr(scope);
			        	state._fsp--;
			        	retval.result = c != null ? c.result : default;
			        	// Oql.g:640:8: ( likeClause[$c.result] | inClause[$c.result, scope] | isNullClause[$c.result] )?
			        	int alt78 = 4;
			        	int LA78_0 = input.LA(1);
			        	if ( (LA78_0 == NOT) )
			        	{
			        		// NOT needs a second token of lookahead here. NOT LIKE and NOT IN
			        		// choose their clauses, while NOT followed by anything else leaves
			        		// alt78 at 4 and the NOT unconsumed for the caller.
			        		int LA78_1 = input.LA(2);
			        		if ( (LA78_1 == LIKE) )
			        		{
			        			alt78 = 1;
			        		}
			        		else if ( (LA78_1 == IN) )
			        		{
			        			alt78 = 2;
			        		}
			        	}
			        	else if ( (LA78_0 == LIKE) )
			        	{
			        		alt78 = 1;
			        	}
			        	else if ( (LA78_0 == IN) )
			        	{
			        		alt78 = 2;
			        	}
			        	else if ( (LA78_0 == IS) )
			        	{
			        		// IS alone chooses IS NULL; an optional NOT after IS is handled inside
			        		// isNullClause.
			        		alt78 = 3;
			        	}
			        	switch (alt78) 
			        	{
			        	    case 1 :
			        	        // Oql.g:640:10: likeClause[$c.result]
			        	        {
			        	        	PushFollow(FOLLOW_likeClause_in_predicateExpr1347);
			        	        	// retval.result still holds the comparison node at this point,
			        	        	// so the LikeExpr is built around it.
			        	        	_likeClause112 = likeClause(retval.result);
			        	        	state._fsp--;
			        	        	retval.result =  _likeClause112;

			        	        }
			        	        break;
			        	    case 2 :
			        	        // Oql.g:641:10: inClause[$c.result, scope]
			        	        {
			        	        	PushFollow(FOLLOW_inClause_in_predicateExpr1361);
			        	        	_inClause113 = inClause(retval.result, scope);
			        	        	state._fsp--;
			        	        	retval.result =  _inClause113;

			        	        }
			        	        break;
			        	    case 3 :
			        	        // Oql.g:642:10: isNullClause[$c.result]
			        	        {
			        	        	PushFollow(FOLLOW_isNullClause_in_predicateExpr1375);
			        	        	_isNullClause114 = isNullClause(retval.result);
			        	        	state._fsp--;
			        	        	retval.result =  _isNullClause114;

			        	        }
			        	        break;

			        	}


			        }
			        break;
			    case 2 :
			        // Oql.g:643:10: e= existsExpr[scope]
			        {
			        	PushFollow(FOLLOW_existsExpr_in_predicateExpr1393);
			        	_existsExpr115 = existsExpr(scope);
			        	state._fsp--;
			        	retval.result =  _existsExpr115;

			        }
			        break;

			}
			((RuleReturnScope) retval).Stop = input.LT(-1);
			// The LIKE, IN and IS NULL nodes get no Range in their own rules. This assignment
			// gives them one that starts at the left operand, so for name LIKE 'x%' the range
			// begins at name and ends after the pattern. If existsExpr failed before building its
			// node, the result is null and the check skips the Range.
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "predicateExpr"

	// $ANTLR start "likeClause"
	// Oql.g:646:1: likeClause[Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr] returns [Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr result] : ( NOT )? LIKE p= likePattern ;
	public Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr likeClause(Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr)
	{
		// The LikeExpr is created before any token is matched. After a recognition error the
		// caller still gets a node holding the left operand, with Not and Pattern set only as far
		// as parsing got.
		Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr retval = new Zenranix.Modeler.DataStorage.Oql.Ast.LikeExpr(expr);
	
		OqlParser.likePattern_return p = default(OqlParser.likePattern_return);

		try 
    	{
			// Oql.g:647:7: ( ( NOT )? LIKE p= likePattern )
			// Oql.g:647:10: ( NOT )? LIKE p= likePattern
			{
			// Oql.g:647:10: ( NOT )?
			int alt80 = 2;
			int LA80_0 = input.LA(1);
			if ( (LA80_0 == NOT) )
			{
				alt80 = 1;
			}
			switch (alt80) 
			{
			    case 1 :
			        // Oql.g:647:10: NOT
			        {
			        	Match(input, NOT, FOLLOW_NOT_in_likeClause1415);
			        	// A NOT before LIKE is kept as a flag on this node rather than as a
			        	// UnaryExpr wrapper.
			        	retval.Not = true;

			        }
			        break;

			}

			// LIKE itself is required; predicateExpr calls this rule only after seeing LIKE or NOT
			// LIKE ahead.
			Match(input, LIKE, FOLLOW_LIKE_in_likeClause1422);
			PushFollow(FOLLOW_likePattern_in_likeClause1424);
			p = likePattern();
			state._fsp--;
			// The pattern is either a single literal or variable or a + chain of them, built by
			// likePattern.
			retval.Pattern = p != null ? p.result : default;
			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "likeClause"

	public class likePattern_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "likePattern"
	// Oql.g:652:1: likePattern returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : literalOrVariableExpr ( PLUS n= literalOrVariableExpr )* ;
	public OqlParser.likePattern_return likePattern()
	{
		// Parses literal or variable operands joined by PLUS and folds them to the left into
		// BinaryExpr nodes with operator "+": p1 + p2 + p3 yields BinaryExpr(+, BinaryExpr(+, p1,
		// p2), p3). Only what literalOrVariableExpr accepts may appear, so columns and function
		// calls are not taken here.
		OqlParser.likePattern_return retval = new OqlParser.likePattern_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.literalOrVariableExpr_return n = default(OqlParser.literalOrVariableExpr_return);

		OqlParser.literalOrVariableExpr_return literalOrVariableExpr116 = default(OqlParser.literalOrVariableExpr_return);

		try 
    	{
			// Oql.g:653:7: ( literalOrVariableExpr ( PLUS n= literalOrVariableExpr )* )
			// Oql.g:653:10: literalOrVariableExpr ( PLUS n= literalOrVariableExpr )*
			{
			PushFollow(FOLLOW_literalOrVariableExpr_in_likePattern1450);
			literalOrVariableExpr116 = literalOrVariableExpr();
			state._fsp--;
			retval.result = literalOrVariableExpr116 != null ? literalOrVariableExpr116.result : default;
			// Oql.g:654:8: ( PLUS n= literalOrVariableExpr )*
			while (true)
			{
				int alt81 = 2;
				int LA81_0 = input.LA(1);
				// Only PLUS continues the chain; any other token ends the pattern and is left for
				// the caller.
				if ( (LA81_0 == PLUS) )
				{
					alt81 = 1;
				}
				if (alt81 != 1)
				{
					break;
				}
				// Oql.g:654:10: PLUS n= literalOrVariableExpr
				Match(input, PLUS, FOLLOW_PLUS_in_likePattern1458);
				PushFollow(FOLLOW_literalOrVariableExpr_in_likePattern1464);
				n = literalOrVariableExpr();
				state._fsp--;
				retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.BinaryExpr("+", retval.result, n != null ? n.result : default);
			}

			((RuleReturnScope) retval).Stop = input.LT(-1);
			// The range covers the whole concatenation, and with a single operand it repeats that
			// operand's own span.
			retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "likePattern"

	// $ANTLR start "inClause"
	// Oql.g:658:1: inClause[Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr, OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.InExpr result] : ( NOT )? IN (q= subQuery[scope] |c= literalOrVariableExpr ( COMMA n= literalOrVariableExpr )* |var= variableExpr ) ;
	public Zenranix.Modeler.DataStorage.Oql.Ast.InExpr inClause(Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr, OqlScope scope)
	{
		// The InExpr wraps the left operand and is filled by one of three forms after IN: a
		// subquery in SubQuery, a parenthesized list in Constants, or a bare variable in Variable.
		Zenranix.Modeler.DataStorage.Oql.Ast.InExpr retval = new Zenranix.Modeler.DataStorage.Oql.Ast.InExpr(expr);
	
		OqlParser.subQuery_return q = default(OqlParser.subQuery_return);

		OqlParser.literalOrVariableExpr_return c = default(OqlParser.literalOrVariableExpr_return);

		OqlParser.literalOrVariableExpr_return n = default(OqlParser.literalOrVariableExpr_return);

		OqlParser.variableExpr_return var = default(OqlParser.variableExpr_return);

		try 
    	{
			// Oql.g:659:7: ( ( NOT )? IN (q= subQuery[scope] |c= literalOrVariableExpr ( COMMA n= literalOrVariableExpr )* |var= variableExpr ) )
			// Oql.g:659:10: ( NOT )? IN (q= subQuery[scope] |c= literalOrVariableExpr ( COMMA n= literalOrVariableExpr )* |var= variableExpr )
			{
			// Oql.g:659:10: ( NOT )?
			int alt82 = 2;
			int LA82_0 = input.LA(1);
			if ( (LA82_0 == NOT) )
			{
				alt82 = 1;
			}
			switch (alt82) 
			{
			    case 1 :
			        // Oql.g:659:10: NOT
			        {
			        	Match(input, NOT, FOLLOW_NOT_in_inClause1488);
			        	// NOT IN is recorded as a flag on the InExpr.
			        	retval.Not = true;

			        }
			        break;

			}

			Match(input, IN, FOLLOW_IN_in_inClause1495);
			// Oql.g:660:8: (q= subQuery[scope] |c= literalOrVariableExpr ( COMMA n= literalOrVariableExpr )* |var= variableExpr )
			int alt84 = 3;
			switch ( input.LA(1) ) 
			{
			case LPAREN:
				{
				// After IN, an opening parenthesis is ambiguous. A second token of SELECT or FROM
				// means a subquery. NATURAL, NULL or a token in the REAL..VARIABLE range
				// means a parenthesized value list. Anything else fails here with a recognition
				// error.
				int LA84_1 = input.LA(2);
				if ( (LA84_1 == SELECT || LA84_1 == FROM) )
				{
					alt84 = 1;
				}
				else if ( (LA84_1 == NATURAL || LA84_1 == NULL || (LA84_1 >= REAL && LA84_1 <= VARIABLE)) )
				{
					alt84 = 2;
				}
				else
				{
					NoViableAltException nvae_d84s1 =
						new NoViableAltException("", 44, 1, input);

					throw nvae_d84s1;
				}

				}
				break;
			// A SELECT or FROM right after IN starts a subquery with no opening parenthesis in
			// front of it.
			case SELECT:
			case FROM:
				{
				alt84 = 1;
				}
				break;
			// A bare VARIABLE takes the third form. A variable inside parentheses goes through the
			// list branch instead, because the LPAREN case is checked separately.
			case VARIABLE:
				{
				alt84 = 3;
				}
				break;
			// Any other token after IN raises NoViableAltException, and that includes a literal
			// without parentheses.
			default:
				NoViableAltException nvae_d84s0 =
					new NoViableAltException("", 44, 0, input);

				throw nvae_d84s0;
			}

			switch (alt84) 
			{
			    case 1 :
			        // Oql.g:660:10: q= subQuery[scope]
			        {
			        	PushFollow(FOLLOW_subQuery_in_inClause1504);
			        	// subQuery is reached here with LPAREN, SELECT or FROM as the next token,
			        	// depending on which case chose alternative 1.
			        	q = subQuery(scope);
			        	state._fsp--;
			        	retval.SubQuery = q != null ? q.result : default;

			        }
			        break;
			    case 2 :
			        // Oql.g:661:10: LPAREN c= literalOrVariableExpr ( COMMA n= literalOrVariableExpr )* RPAREN
			        {
			        	Match(input, LPAREN, FOLLOW_LPAREN_in_inClause1513);
			        	PushFollow(FOLLOW_literalOrVariableExpr_in_inClause1522);
			        	c = literalOrVariableExpr();
			        	state._fsp--;
			        	// The list holds at least one item, because empty parentheses are rejected
			        	// by the decision above: RPAREN is not an accepted second token. For IN
			        	// (1, 2, 3) this adds three entries in source order.
			        	retval.Constants.Add(c != null ? c.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr));
			        	// Oql.g:661:61: ( COMMA n= literalOrVariableExpr )*
			        	while (true)
			        	{
			        		int alt83 = 2;
			        		int LA83_0 = input.LA(1);
			        		if ( (LA83_0 == COMMA) )
			        		{
			        			alt83 = 1;
			        		}
			        		if (alt83 != 1)
			        		{
			        			break;
			        		}
			        		// Oql.g:661:63: COMMA n= literalOrVariableExpr
			        		Match(input, COMMA, FOLLOW_COMMA_in_inClause1531);
			        		PushFollow(FOLLOW_literalOrVariableExpr_in_inClause1537);
			        		n = literalOrVariableExpr();
			        		state._fsp--;
			        		retval.Constants.Add(n != null ? n.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr));
			        	}

			        	// The closing parenthesis is matched after the last item. A trailing comma
			        	// makes literalOrVariableExpr meet RPAREN and fail.
			        	Match(input, RPAREN, FOLLOW_RPAREN_in_inClause1547);
			        }
			        break;
			    case 3 :
			        // Oql.g:662:10: var= variableExpr
			        {
			        	PushFollow(FOLLOW_variableExpr_in_inClause1553);
			        	var = variableExpr();
			        	state._fsp--;
			        	retval.Variable = var != null ? var.result : default;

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
		return retval;
	}
	// $ANTLR end "inClause"

	// $ANTLR start "isNullClause"
	// Oql.g:665:1: isNullClause[Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr] returns [Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr result] : IS ( NOT )? NULL ;
	public Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr isNullClause(Zenranix.Modeler.DataStorage.Oql.Ast.Expr expr)
	{
		// Matches IS, an optional NOT and then NULL, storing the NOT as the Not flag on the
		// IsNullExpr built around the left operand. predicateExpr calls this rule only when IS is
		// the next token.
		Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr retval = new Zenranix.Modeler.DataStorage.Oql.Ast.IsNullExpr(expr);
	
		try 
    	{
			// Oql.g:666:7: ( IS ( NOT )? NULL )
			// Oql.g:666:10: IS ( NOT )? NULL
			{
			Match(input, IS, FOLLOW_IS_in_isNullClause1576);
			// Oql.g:666:13: ( NOT )?
			int alt85 = 2;
			int LA85_0 = input.LA(1);
			if ( (LA85_0 == NOT) )
			{
				alt85 = 1;
			}
			switch (alt85) 
			{
			    case 1 :
			        // Oql.g:666:13: NOT
			        {
			        	Match(input, NOT, FOLLOW_NOT_in_isNullClause1580);
			        	retval.Not = true;

			        }
			        break;

			}

			Match(input, NULL, FOLLOW_NULL_in_isNullClause1587);
			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "isNullClause"

	// $ANTLR start "existsExpr"
	// Oql.g:669:1: existsExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : EXISTS q= subQuery[scope] ;
	public Zenranix.Modeler.DataStorage.Oql.Ast.Expr existsExpr(OqlScope scope)
	{
		// Unlike the other clause rules, this one builds its node only after the subquery is
		// parsed. retval stays null if a recognition error is thrown before that point, and
		// predicateExpr's null check then skips the Range.
		Zenranix.Modeler.DataStorage.Oql.Ast.Expr retval = default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);
	
		OqlParser.subQuery_return q = default(OqlParser.subQuery_return);

		try 
    	{
			// Oql.g:670:7: ( EXISTS q= subQuery[scope] )
			// Oql.g:670:10: EXISTS q= subQuery[scope]
			{
			// predicateExpr calls this rule only when EXISTS is the next token.
			Match(input, EXISTS, FOLLOW_EXISTS_in_existsExpr1604);
			PushFollow(FOLLOW_subQuery_in_existsExpr1606);
			q = subQuery(scope);
			state._fsp--;
			retval =  new Zenranix.Modeler.DataStorage.Oql.Ast.ExistsExpr(q != null ? q.result : default);
			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "existsExpr"

	public class comparisonExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "comparisonExpr"
	// Oql.g:673:1: comparisonExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : c= arithmeticExpr[scope] ( comparisonOperator a= arithmeticExpr[scope] )? ;
	public OqlParser.comparisonExpr_return comparisonExpr(OqlScope scope)
	{
		// Parses one arithmetic operand and at most one comparison with a second operand. In a = b
		// = c the second = is consumed neither here nor by predicateExpr or andOrExpr, and is left
		// for the caller of the expression.
		OqlParser.comparisonExpr_return retval = new OqlParser.comparisonExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.arithmeticExpr_return c = default(OqlParser.arithmeticExpr_return);

		OqlParser.comparisonOperator_return comparisonOperator116 = default(OqlParser.comparisonOperator_return);

		OqlParser.arithmeticExpr_return _arithmeticExpr117 = default(OqlParser.arithmeticExpr_return);


		try 
    	{
			// Oql.g:674:7: (c= arithmeticExpr[scope] ( comparisonOperator a= arithmeticExpr[scope] )? )
			// Oql.g:674:10: c= arithmeticExpr[scope] ( comparisonOperator a= arithmeticExpr[scope] )?
			{
			PushFollow(FOLLOW_arithmeticExpr_in_comparisonExpr1636);
			c = arithmeticExpr(scope);
			state._fsp--;
			retval.result = c != null ? c.result : default;
			// Oql.g:678:8: ( comparisonOperator a= arithmeticExpr[scope] )?
			int alt86 = 2;
			int LA86_0 = input.LA(1);
			// One token-number range, from EQUAL to GREATER_OR_EQUAL, detects the comparison
			// operators, so every token type numbered between them counts as one.
			if ( ((LA86_0 >= EQUAL && LA86_0 <= GREATER_OR_EQUAL)) )
			{
				alt86 = 1;
			}
			switch (alt86) 
			{
			    case 1 :
			        // Oql.g:678:10: comparisonOperator a= arithmeticExpr[scope]
			        {
			        	PushFollow(FOLLOW_comparisonOperator_in_comparisonExpr1652);
			        	comparisonOperator116 = comparisonOperator();
			        	state._fsp--;
			        	if(autoCompletionEnabled) {
			        		// The right-hand state is pushed after the operator and before the
			        		// right operand is parsed, so it is on the autoCompletion stack during
			        		// that parse. It carries the parser's context, the current scope and
			        		// the left operand node, which is null if the left side produced none.
			        		autoCompletion.Push(new Zenranix.Modeler.DataStorage.Oql.AutoCompletion.RhsState(context,scope,c!=null?c.result:null));
			        	}

			        	PushFollow(FOLLOW_arithmeticExpr_in_comparisonExpr1666);
			        	_arithmeticExpr117 = arithmeticExpr(scope);
			        	state._fsp--;
			        	// The BinaryExpr takes the operator's source text and both operand nodes;
			        	// a missing right operand node is passed in as null.
			        	retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.BinaryExpr(comparisonOperator116 != null ? input.ToString((IToken) ((RuleReturnScope) comparisonOperator116).Start, (IToken) ((RuleReturnScope) comparisonOperator116).Stop) : default(string), retval.result, _arithmeticExpr117 != null ? _arithmeticExpr117.result : default);
			        	if(autoCompletionEnabled) {
			        		// The state is popped only when IsAfter returns true for the last
			        		// token of the right operand; otherwise it stays on the stack after
			        		// this rule returns.
			        		if(IsAfter(_arithmeticExpr117!=null? (IToken)((RuleReturnScope)_arithmeticExpr117).Stop : null)) {
			        			autoCompletion.Pop();
			        		}
			        	}
			        }
			        break;

			}

			((RuleReturnScope) retval).Stop = input.LT(-1);
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "comparisonExpr"

	public class arithmeticExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "arithmeticExpr"
	// Oql.g:686:1: arithmeticExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : u= unaryExpr[scope] ( arithmeticOperator a= unaryExpr[scope] )* ;
	public OqlParser.arithmeticExpr_return arithmeticExpr(OqlScope scope)
	{
		// Parses unaryExpr operands separated by arithmetic operators and folds them to the left
		// in one loop, so all these operators share one precedence level: 1 + 2 * 3 yields
		// BinaryExpr(*, BinaryExpr(+, 1, 2), 3).
		OqlParser.arithmeticExpr_return retval = new OqlParser.arithmeticExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.unaryExpr_return u = default(OqlParser.unaryExpr_return);

		OqlParser.arithmeticOperator_return _arithmeticOperator119 = default(OqlParser.arithmeticOperator_return);

		OqlParser.unaryExpr_return _unaryExpr120 = default(OqlParser.unaryExpr_return);

		try 
    	{
			// Oql.g:687:7: (u= unaryExpr[scope] ( arithmeticOperator a= unaryExpr[scope] )* )
			// Oql.g:687:10: u= unaryExpr[scope] ( arithmeticOperator a= unaryExpr[scope] )*
			{
			PushFollow(FOLLOW_unaryExpr_in_arithmeticExpr1703);
			u = unaryExpr(scope);
			state._fsp--;
			retval.result = u != null ? u.result : default;
			// Oql.g:688:7: ( arithmeticOperator a= unaryExpr[scope] )*
			while (true)
			{
				int alt87 = 2;
				int LA87_0 = input.LA(1);
				// The loop is entered on ASTERISK, on PLUS, or on any token numbered from MINUS to
				// EXP. A MINUS here is a binary operator and a sign on the next operand is left to
				// unaryExpr, so 1 - -2 becomes 1 minus UnaryExpr(-, 2).
				if ( (LA87_0 == ASTERISK || LA87_0 == PLUS || (LA87_0 >= MINUS && LA87_0 <= EXP)) )
				{
					alt87 = 1;
				}
				if (alt87 != 1)
				{
					break;
				}
				// Oql.g:688:9: arithmeticOperator a= unaryExpr[scope]
				PushFollow(FOLLOW_arithmeticOperator_in_arithmeticExpr1716);
				_arithmeticOperator119 = arithmeticOperator();
				state._fsp--;
				PushFollow(FOLLOW_unaryExpr_in_arithmeticExpr1722);
				_unaryExpr120 = unaryExpr(scope);
				state._fsp--;
				retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.BinaryExpr(_arithmeticOperator119 != null ? input.ToString((IToken) ((RuleReturnScope) _arithmeticOperator119).Start, (IToken) ((RuleReturnScope) _arithmeticOperator119).Stop) : default(string), retval.result, _unaryExpr120 != null ? _unaryExpr120.result : default);
			}

			((RuleReturnScope) retval).Stop = input.LT(-1);
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "arithmeticExpr"

	public class unaryExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "unaryExpr"
	// Oql.g:697:1: unaryExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : (b= unaryOperator )? p= primaryExpr[scope] ;
	public OqlParser.unaryExpr_return unaryExpr(OqlScope scope)
	{
		// Parses at most one + or - sign followed by a primary expression. With a sign, the
		// primary node is wrapped in a UnaryExpr that carries the sign's text.
		OqlParser.unaryExpr_return retval = new OqlParser.unaryExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.unaryOperator_return b = default(OqlParser.unaryOperator_return);

		OqlParser.primaryExpr_return p = default(OqlParser.primaryExpr_return);
		 // bText keeps its initial value unless unaryOperator matched, and the wrapping below
		 // happens only when the text differs from that value.
		 string bText=""; 
		try 
    	{
			// Oql.g:698:7: ( (b= unaryOperator )? p= primaryExpr[scope] )
			// Oql.g:698:10: (b= unaryOperator )? p= primaryExpr[scope]
			{
			// Oql.g:698:10: (b= unaryOperator )?
			int alt88 = 2;
			int LA88_0 = input.LA(1);
			if ( (LA88_0 == PLUS || LA88_0 == MINUS) )
			{
				alt88 = 1;
			}
			switch (alt88) 
			{
			    case 1 :
			        // Oql.g:698:12: b= unaryOperator
			        {
			        	PushFollow(FOLLOW_unaryOperator_in_unaryExpr1761);
			        	b = unaryOperator();
			        	state._fsp--;
			        	// The sign text comes from the tokens unaryOperator consumed, which the
			        	// lookahead above limits to PLUS or MINUS.
			        	bText = b != null ? input.ToString((IToken) ((RuleReturnScope) b).Start, (IToken) ((RuleReturnScope) b).Stop) : default(string);

			        }
			        break;

			}

			PushFollow(FOLLOW_primaryExpr_in_unaryExpr1774);
			p = primaryExpr(scope);
			state._fsp--;
			retval.result = p != null ? p.result : default;
			if (bText!="") {
				retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.UnaryExpr(bText,retval.result);
			}
			((RuleReturnScope) retval).Stop = input.LT(-1);
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

			}

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "unaryExpr"

	public class primaryExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "primaryExpr"
	// Oql.g:708:1: primaryExpr[OqlScope scope] returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : (l= literalOrVariableExpr | c= columnExpr[scope] | a= aggregateColumn[scope] | f= functionCall[scope] | q= subQuery[scope] | e= caseExpr[scope] | LPAREN p= expr[scope] RPAREN );
	public OqlParser.primaryExpr_return primaryExpr(OqlScope scope)
	{
		// Selects one of seven operand forms and returns that form's node. Only the subquery form
		// is wrapped, in a SubQueryExpr.
		OqlParser.primaryExpr_return retval = new OqlParser.primaryExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.literalOrVariableExpr_return l = default(OqlParser.literalOrVariableExpr_return);

		OqlParser.columnExpr_return c = default(OqlParser.columnExpr_return);

		OqlParser.aggregateColumn_return aggregate = default(OqlParser.aggregateColumn_return);

		OqlParser.functionCall_return f = default(OqlParser.functionCall_return);

		OqlParser.subQuery_return q = default(OqlParser.subQuery_return);

		OqlParser.caseExpr_return e = default(OqlParser.caseExpr_return);

		OqlParser.expr_return p = default(OqlParser.expr_return);

		try 
    	{
			// Oql.g:709:7: (l= literalOrVariableExpr | c= columnExpr[scope] | a= aggregateColumn[scope] | f= functionCall[scope] | q= subQuery[scope] | e= caseExpr[scope] | LPAREN p= expr[scope] RPAREN )
			int alt89 = 7;
			// dfa49 predicts the alternative from as many tokens of lookahead as it needs, because
			// forms such as a subquery and a parenthesized expression can both begin with LPAREN.
			alt89 = dfa49.Predict(input);
			switch (alt89) 
			{
			    case 1 :
			        // Oql.g:709:10: l= literalOrVariableExpr
			        {
			        	PushFollow(FOLLOW_literalOrVariableExpr_in_primaryExpr1801);
			        	l = literalOrVariableExpr();
			        	state._fsp--;
			        	retval.result = l != null ? l.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

			        }
			        break;
			    case 2 :
			        // Oql.g:710:10: c= columnExpr[scope]
			        {
			        	PushFollow(FOLLOW_columnExpr_in_primaryExpr1809);
			        	c = columnExpr(scope);
			        	state._fsp--;
			        	retval.result = c != null ? c.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

			        }
			        break;
			    case 3 :
			        // Oql.g:711:10: a= aggregateColumn[scope]
			        {
			        	PushFollow(FOLLOW_aggregateColumn_in_primaryExpr1819);
			        	aggregate = aggregateColumn(scope);
			        	state._fsp--;
			        	retval.result = aggregate != null ? aggregate.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

			        }
			        break;
			    case 4 :
			        // Oql.g:712:10: f= functionCall[scope]
			        {
			        	PushFollow(FOLLOW_functionCall_in_primaryExpr1828);
			        	f = functionCall(scope);
			        	state._fsp--;
			        	retval.result = f != null ? f.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

			        }
			        break;
			    case 5 :
			        // Oql.g:713:10: q= subQuery[scope]
			        {
			        	PushFollow(FOLLOW_subQuery_in_primaryExpr1838);
			        	q = subQuery(scope);
			        	state._fsp--;
			        	retval.result = new Zenranix.Modeler.DataStorage.Oql.Ast.SubQueryExpr(q != null ? q.result : default);

			        }
			        break;
			    case 6 :
			        // Oql.g:714:10: e= caseExpr[scope]
			        {
			        	PushFollow(FOLLOW_caseExpr_in_primaryExpr1849);
			        	e = caseExpr(scope);
			        	state._fsp--;
			        	retval.result = e != null ? e.result : default(Zenranix.Modeler.DataStorage.Oql.Ast.Expr);

			        }
			        break;
			    case 7 :
			        // Oql.g:715:10: LPAREN p= expr[scope] RPAREN
			        {
			        	Match(input, LPAREN, FOLLOW_LPAREN_in_primaryExpr1860);
			        	PushFollow(FOLLOW_expr_in_primaryExpr1862);
			        	p = expr(scope);
			        	state._fsp--;
			        	Match(input, RPAREN, FOLLOW_RPAREN_in_primaryExpr1865);
			        	// No node is made for the parentheses; the inner expression's node is
			        	// returned as it is. The Range assignment below then widens its span to
			        	// include both parentheses, so (a + b) gets a range that starts at the
			        	// opening parenthesis.
			        	retval.result = p != null ? p.result : default;

			        }
			        break;

			}
			((RuleReturnScope) retval).Stop = input.LT(-1);
			if (retval.result != null)
				retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "primaryExpr"

	public class literalOrVariableExpr_return : ParserRuleReturnScope
	{
		public Zenranix.Modeler.DataStorage.Oql.Ast.Expr result;
	};

	// $ANTLR start "literalOrVariableExpr"
	// Oql.g:719:1: literalOrVariableExpr returns [Zenranix.Modeler.DataStorage.Oql.Ast.Expr result] : (l= literalExpr | v= variableExpr );
	public OqlParser.literalOrVariableExpr_return literalOrVariableExpr()
	{
		// Returns the node from literalExpr or variableExpr, chosen by the first token alone.
		// likePattern, the list form of inClause and the first alternative of primaryExpr all
		// reach their literals and variables through this rule.
		OqlParser.literalOrVariableExpr_return retval = new OqlParser.literalOrVariableExpr_return();
		((RuleReturnScope) retval).Start = input.LT(1);
		OqlParser.literalExpr_return l = default(OqlParser.literalExpr_return);

		OqlParser.variableExpr_return v = default(OqlParser.variableExpr_return);

		try 
    	{
			// Oql.g:720:7: (l= literalExpr | v= variableExpr )
			int alt90 = 2;
			int LA90_0 = input.LA(1);
			// NATURAL, NULL and the REAL..STRING_LITERAL range count as literals, while
			// VARIABLE counts as a variable. The range test relies on the token numbering, with
			// VARIABLE outside that range.
			if ( (LA90_0 == NATURAL || LA90_0 == NULL || (LA90_0 >= REAL && LA90_0 <= STRING_LITERAL)) )
			{
				alt90 = 1;
			}
			else if ( (LA90_0 == VARIABLE) )
			{
				alt90 = 2;
			}
			else 
			{
				NoViableAltException nvae_d90s0 =
					new NoViableAltException("", 50, 0, input);

				// An unexpected token throws here and is caught below, so retval.result stays null
				// and no Range is set.
				throw nvae_d90s0;
			}
			switch (alt90) 
			{
			    case 1 :
			        // Oql.g:720:10: l= literalExpr
			        {
			        	PushFollow(FOLLOW_literalExpr_in_literalOrVariableExpr1887);
			        	l = literalExpr();
			        	state._fsp--;
			        	retval.result = l != null ? l.result : default;

			        }
			        break;
			    case 2 :
			        // Oql.g:721:10: v= variableExpr
			        {
			        	PushFollow(FOLLOW_variableExpr_in_literalOrVariableExpr1898);
			        	v = variableExpr();
			        	state._fsp--;
			        	retval.result = v != null ? v.result : default;

			        }
			        break;

			}
			((RuleReturnScope) retval).Stop = input.LT(-1);
			// For a single literal or variable token, the range is that token's position and the
			// length of its text.
			retval.result.Range = new Zenranix.Modeler.Utility.Expressions.TextRange(((IToken) ((RuleReturnScope) retval).Start).Line, ((IToken) ((RuleReturnScope) retval).Start).CharPositionInLine, input.ToString((IToken) ((RuleReturnScope) retval).Start, input.LT(-1)).Length); 

		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input, re);
		}
		return retval;
	}
	// $ANTLR end "literalOrVariableExpr"

    }

}
