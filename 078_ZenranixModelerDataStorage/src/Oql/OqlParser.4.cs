/*
 * Parses the leaves and function-style parts of an OQL expression with an ANTLR parser: literals,
 * variables, column paths, aggregates, and the CAST, COALESCE, DATEPART and DATEDIFF forms, plus a
 * rule that picks among the function forms by the next token. Each rule method records its first
 * token, peeks with input.LA to choose an alternative, consumes tokens with Match, and calls
 * sub-rules between PushFollow and state._fsp-- so the follow-set stack stays balanced. Results
 * travel back in small return-scope objects whose result field holds the node, and most rules then
 * give that node a TextRange built from the start token and the last consumed token. A
 * RecognitionException is reported and recovered from inside the rule that caught it, which then
 * returns whatever it had built. When auto-completion is enabled, the cast and date rules push and
 * pop auto-completion states around their data-type and date-part slots.
 */
using System;
using System.Collections;
using Antlr.Runtime;
using ParserRuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;
using Hashtable = System.Collections.Hashtable;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataStorage.Oql;

using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

namespace Zenranix.Modeler.DataStorage.Oql {

public partial class OqlParser : Parser {
    // $ANTLR start "literalExpr"
    public OqlParser.literalExpr_return literalExpr() // throws RecognitionException [1]
    {   
        // The return scope carries both the built node and the token span; Start is read before
        // anything is consumed, so it is the literal's own token.
        OqlParser.literalExpr_return retval = new OqlParser.literalExpr_return();
        retval.Start = input.LT(1);
    
        // Only the variable for the chosen alternative gets a token; the other two stay null.
        IToken _natural = null;
        IToken _real = null;
        IToken _string = null;
        
        // The try covers prediction, matching and the Range step, so a failure in any of them ends
        // in the same report-and-recover path below.
        try 
    	{
            // Oql.g:152:5: ( NATURAL -> LiteralExpr(value=ParseLong(text)) | REAL -> LiteralExpr(value=ParseDouble(text)) | NULL -> LiteralExpr(value=null) | STRING_LITERAL -> LiteralExpr(text=$STRING_LITERAL) )
            int alt1 = 4;
            // One token of lookahead decides: the next token's type picks one of the four literal
            // forms, and any other type throws NoViableAltException, which the catch below
            // reports.
            switch ( input.LA(1) ) 
            {
            case NATURAL:
            	{
                alt1 = 1;
                }
                break;
            case REAL:
            	{
                alt1 = 2;
                }
                break;
            case NULL:
            	{
                alt1 = 3;
                }
                break;
            case STRING_LITERAL:
            	{
                alt1 = 4;
                }
                break;
            	default:
            	    NoViableAltException nvae_d1s0 =
            	        new NoViableAltException("", 51, 0, input);
            
            	    throw nvae_d1s0;
            }
            
            // The second switch carries out the alternative chosen above, so prediction is kept
            // apart from consuming tokens.
            switch (alt1) 
            {
                case 1 :
                    // Oql.g:153:7: _natural= NATURAL
                    {
                    // Match consumes the NATURAL token and returns it; its text goes, together
                    // with the input stream, to AntlrUtil.ParseLong, so a literal such as 42 is
                    // parsed as a long before it is wrapped in a LiteralExpr.
                    _natural = (IToken)Match(input,NATURAL,FOLLOW_NATURAL_in_literalExpr1923); 
                    retval.result = new LiteralExpr(AntlrUtil.ParseLong((_natural!=null? _natural.Text : null), input));
                    
                    }
                    break;
                case 2 :
                    // Oql.g:154:7: _real= REAL
                    {
                    _real = (IToken)Match(input,REAL,FOLLOW_REAL_in_literalExpr1936); 
                    // A REAL token such as 3.5 goes the same way through AntlrUtil.ParseDouble.
                    retval.result = new LiteralExpr(AntlrUtil.ParseDouble((_real!=null? _real.Text : null), input));
                    
                    }
                    break;
                case 3 :
                    // Oql.g:155:7: NULL
                    {
                    Match(input,NULL,FOLLOW_NULL_in_literalExpr1949); 
                    // NULL carries no text to parse, so the node is built with a null value.
                    retval.result = new LiteralExpr(null);
                    
                    }
                    break;
                case 4 :
                    // Oql.g:156:7: _string= STRING_LITERAL
                    {
                    _string = (IToken)Match(input,STRING_LITERAL,FOLLOW_STRING_LITERAL_in_literalExpr1962); 
                    // Unlike the numeric cases, the string case passes the whole token to
                    // LiteralExpr, not its text.
                    retval.result = new LiteralExpr(_string);
                    
                    }
                    break;
            
            }
            // LT(-1) is the last token consumed, so here Stop is the literal's own token.
            retval.Stop = input.LT(-1);
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		// ReportError records the exception and Recover resynchronises the input; retval is
    		// still returned, and its result is whatever was set before the failure, possibly
    		// null.
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "literalExpr"

    public class literalExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The literal node; it stays null if the rule failed before building it.
        /// </summary>
        public LiteralExpr result;
    };

    // $ANTLR start "variableExpr"
    // Oql.g:159:1: variableExpr returns [VariableExpr result] : VARIABLE ;
    public OqlParser.variableExpr_return variableExpr() // throws RecognitionException [1]
    {   
        // Start is captured first so the range below can be measured from it.
        OqlParser.variableExpr_return retval = new OqlParser.variableExpr_return();
        retval.Start = input.LT(1);
    
        IToken VARIABLE1 = null;
        
        try 
    	{
            // Oql.g:160:5: ( VARIABLE )
            // Oql.g:160:7: VARIABLE
            {
            	// A variable reference is exactly one VARIABLE token, and the whole token is
            	// handed to VariableExpr.
            	VARIABLE1 = (IToken)Match(input,VARIABLE,FOLLOW_VARIABLE_in_variableExpr1988); 
            	retval.result = new VariableExpr(VARIABLE1);
            
            }
            
            retval.Stop = input.LT(-1);
            // Start and the last consumed token are the same VARIABLE token here, so the length is
            // that token's text length, for example 5 for a five-character variable.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		// Same handling as in literalExpr: report, resynchronise, and return the scope as it
    		// stands.
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "variableExpr"

    public class variableExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The variable node built from the VARIABLE token.
        /// </summary>
        public VariableExpr result;
    };

    // $ANTLR start "columnExpr"
    // Oql.g:163:1: columnExpr[OqlScope scope] returns [ColumnExpr result] : pathIdentifier[scope] ;
    public OqlParser.columnExpr_return columnExpr(OqlScope scope) // throws RecognitionException [1]
    {   
        // The scope argument is passed unchanged to pathIdentifier; this rule only wraps that
        // rule's result.
        OqlParser.columnExpr_return retval = new OqlParser.columnExpr_return();
        retval.Start = input.LT(1);
    
        OqlParser.pathIdentifier_return pathIdentifier2 = default(OqlParser.pathIdentifier_return);
        
        
        try 
    	{
            // Oql.g:164:5: ( pathIdentifier[scope] )
            // Oql.g:164:7: pathIdentifier[scope]
            {
            	// PushFollow records what may follow pathIdentifier so that recovery inside it can
            	// resynchronise; the state._fsp-- after the call pops that entry, and the two must
            	// stay paired or the follow stack drifts.
            	PushFollow(FOLLOW_pathIdentifier_in_columnExpr2012);
            	pathIdentifier2 = pathIdentifier(scope);
            	 state._fsp--;
            	// If pathIdentifier returned no scope, the ColumnExpr is built with a null path.
            	retval.result = new ColumnExpr(pathIdentifier2!=null ? pathIdentifier2.result : null);
            
            }
            
            retval.Stop = input.LT(-1);
            // The range covers every token that pathIdentifier consumed, so a path made of several
            // tokens gets the length of its whole text.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "columnExpr"

    public class columnExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The column node wrapping the parsed path.
        /// </summary>
        public ColumnExpr result;
    };

    // $ANTLR start "aggregateColumn"
    // Oql.g:167:1: aggregateColumn[OqlScope scope] returns [AggregateExpr result] : ( COUNT LPAREN ASTERISK RPAREN -> AggregateExpr(func=Count arg=ColumnExpr(pathExpr=PathIdentifier($ASTERISK))) | aggregateFunction LPAREN (DISTINCT )? arithmeticExpr[scope] RPAREN -> AggregateExpr(func=$aggregateFunction arg=$arithmeticExpr.result) );
    public OqlParser.aggregateColumn_return aggregateColumn(OqlScope scope) // throws RecognitionException [1]
    {   
        // Two forms both start with COUNT, so this rule may look up to three tokens ahead before
        // it commits.
        OqlParser.aggregateColumn_return retval = new OqlParser.aggregateColumn_return();
        retval.Start = input.LT(1);
    
        IToken ASTERISK3 = null;
        System.Nullable<Zenranix.Modeler.DataStorage.Oql.Ast.AggregateFunction> aggregateFunction4 = default(System.Nullable<Zenranix.Modeler.DataStorage.Oql.Ast.AggregateFunction>);
    
        OqlParser.arithmeticExpr_return arithmeticExpr5 = default(OqlParser.arithmeticExpr_return);
        
        
        try 
    	{
            // Oql.g:168:5: ( COUNT LPAREN ASTERISK RPAREN -> AggregateExpr(func=Count arg=ColumnExpr(pathExpr=PathIdentifier($ASTERISK))) | aggregateFunction LPAREN (DISTINCT )? arithmeticExpr[scope] RPAREN -> AggregateExpr(func=$aggregateFunction arg=$arithmeticExpr.result) )
            int alt3 = 2;
            // Decision: COUNT ( * takes the first alternative; COUNT ( followed by a token that
            // can begin an expression, or any keyword in the SUM to MAX range, takes the second;
            // anything else throws NoViableAltException.
            int LA3_0 = input.LA(1);
            
            if ( (LA3_0 == COUNT) )
            {
                // After COUNT the second token must be LPAREN, or no alternative fits.
                int LA3_1 = input.LA(2);
                
                if ( (LA3_1 == LPAREN) )
                {
                    // The third token separates COUNT(*) from COUNT(expression).
                    int LA3_2 = input.LA(3);
                    
                    // An ASTERISK as the third token selects the COUNT(*) form.
                    if ( (LA3_2 == ASTERISK) )
                    {
                        alt3 = 1;
                    }
                    else if ( (LA3_2 == DISTINCT || LA3_2 == IDENTIFIER || LA3_2 == 14 || LA3_2 == 16 || LA3_2 == NATURAL || LA3_2 == 37 || LA3_2 == NULL || (LA3_2 >= REAL && LA3_2 <= CAST) || (LA3_2 >= COALESCE && LA3_2 <= DATEDIFF) || (LA3_2 >= ROUND && LA3_2 <= CASE) || LA3_2 == MINUS) )
                    {
                        alt3 = 2;
                    }
                    else 
                    {
                        NoViableAltException nvae_d3s2 =
                            new NoViableAltException("", 53, 3, input);
                    
                        throw nvae_d3s2;
                    }
                }
                else 
                {
                    NoViableAltException nvae_d3s1 =
                        new NoViableAltException("", 53, 1, input);
                
                    throw nvae_d3s1;
                }
            }
            else if ( ((LA3_0 >= SUM && LA3_0 <= MAX)) )
            {
                alt3 = 2;
            }
            else 
            {
                NoViableAltException nvae_d3s0 =
                    new NoViableAltException("", 53, 0, input);
            
                throw nvae_d3s0;
            }
            switch (alt3) 
            {
                case 1 :
                    // Oql.g:169:7: COUNT LPAREN ASTERISK RPAREN
                    {
                    	// COUNT(*) needs all four tokens in exactly this order.
                    	Match(input,COUNT,FOLLOW_COUNT_in_aggregateColumn2037); 
                    	Match(input,LPAREN,FOLLOW_LPAREN_in_aggregateColumn2039); 
                    	ASTERISK3 = (IToken)Match(input,ASTERISK,FOLLOW_ASTERISK_in_aggregateColumn2041); 
                    	Match(input,RPAREN,FOLLOW_RPAREN_in_aggregateColumn2043); 
                    	// The asterisk token becomes a PathIdentifier inside a ColumnExpr, so
                    	// COUNT(*) is held as Count over a column named by that token.
                    	retval.result = new AggregateExpr(AggregateFunction.Count, new ColumnExpr(new PathIdentifier(ASTERISK3)));
                    
                    }
                    break;
                case 2 :
                    // Oql.g:172:7: aggregateFunction LPAREN (DISTINCT )? arithmeticExpr[scope] RPAREN
                    {
                    	PushFollow(FOLLOW_aggregateFunction_in_aggregateColumn2050);
                    	// aggregateFunction returns the enum value directly, not a return scope,
                    	// so there is no .result to read.
                    	aggregateFunction4 = aggregateFunction();
                    	 state._fsp--;
                    	Match(input,LPAREN,FOLLOW_LPAREN_in_aggregateColumn2052); 
                    	// Oql.g:172:32: (DISTINCT )?
                    	int alt2 = 2;
                    	// DISTINCT is optional: it is consumed only when it is the very next token
                    	// after the parenthesis.
                    	int LA2_0 = input.LA(1);
                    	
                    	if ( (LA2_0 == DISTINCT) )
                    	{
                    	    alt2 = 1;
                    	}
                    	switch (alt2) 
                        {
                            case 1 :
                                // Oql.g:0:0: DISTINCT
                                {
                                	Match(input,DISTINCT,FOLLOW_DISTINCT_in_aggregateColumn2054); 
                                
                                }
                                break;
                        
                        }

                    	PushFollow(FOLLOW_arithmeticExpr_in_aggregateColumn2057);
                    	// The argument is a full arithmetic expression, such as price * qty in
                    	// SUM(price * qty), parsed in the caller's scope.
                    	arithmeticExpr5 = arithmeticExpr(scope);
                    	 state._fsp--;
                    	Match(input,RPAREN,FOLLOW_RPAREN_in_aggregateColumn2060); 
                    	// The function from aggregateFunction and the argument node form the
                    	// AggregateExpr; MAX(x) becomes Maximum with x's node.
                    	retval.result = new AggregateExpr(aggregateFunction4.Value, arithmeticExpr5!=null ? arithmeticExpr5.result : null);
                    
                    }
                    break;
            
            }
            retval.Stop = input.LT(-1);
            // For COUNT(*) the length is that of the text from COUNT through the closing
            // parenthesis.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "aggregateColumn"

    public class aggregateColumn_return : ParserRuleReturnScope {
        /// <summary>
        /// The aggregate node, either the COUNT(*) form or a function over an expression.
        /// </summary>
        public AggregateExpr result;
    };

    // $ANTLR start "aggregateFunction"
    // Oql.g:199:1: aggregateFunction returns [AggregateFunction? result] : ( SUM | COUNT | AVG | MIN | MAX );
    public System.Nullable<Zenranix.Modeler.DataStorage.Oql.Ast.AggregateFunction> aggregateFunction() // throws RecognitionException [1]
    {   
        // Returns a nullable enum with no return scope and no range; it stays null if the catch
        // below handles an error.
        System.Nullable<Zenranix.Modeler.DataStorage.Oql.Ast.AggregateFunction> result = default(System.Nullable<Zenranix.Modeler.DataStorage.Oql.Ast.AggregateFunction>);
    
        
        try 
    	{
            // Oql.g:200:5: ( SUM | COUNT | AVG | MIN | MAX )
            int alt4 = 5;
            // Each of the five keywords has its own alternative; any other token throws
            // NoViableAltException.
            switch ( input.LA(1) ) 
            {
            case SUM:
            	{
                alt4 = 1;
                }
                break;
            case COUNT:
            	{
                alt4 = 2;
                }
                break;
            case AVG:
            	{
                alt4 = 3;
                }
                break;
            case MIN:
            	{
                alt4 = 4;
                }
                break;
            case MAX:
            	{
                alt4 = 5;
                }
                break;
            	default:
            	    NoViableAltException nvae_d4s0 =
            	        new NoViableAltException("", 54, 0, input);
            
            	    throw nvae_d4s0;
            }
            
            switch (alt4) 
            {
                case 1 :
                    // Oql.g:201:7: SUM
                    {
                    	Match(input,SUM,FOLLOW_SUM_in_aggregateFunction2079); 
                    	// Keyword-to-enum mapping: SUM to Sum, COUNT to Count, AVG to Average, MIN
                    	// to Minimum and MAX to Maximum.
                    	result = AggregateFunction.Sum;
                    
                    }
                    break;
                case 2 :
                    // Oql.g:204:7: COUNT
                    {
                    	Match(input,COUNT,FOLLOW_COUNT_in_aggregateFunction2087); 
                    	result = AggregateFunction.Count;
                    
                    }
                    break;
                case 3 :
                    // Oql.g:207:7: AVG
                    {
                    	Match(input,AVG,FOLLOW_AVG_in_aggregateFunction2094); 
                    	result = AggregateFunction.Average;
                    
                    }
                    break;
                case 4 :
                    // Oql.g:210:7: MIN
                    {
                    	Match(input,MIN,FOLLOW_MIN_in_aggregateFunction2102); 
                    	result = AggregateFunction.Minimum;
                    
                    }
                    break;
                case 5 :
                    // Oql.g:213:7: MAX
                    {
                    	Match(input,MAX,FOLLOW_MAX_in_aggregateFunction2110); 
                    	result = AggregateFunction.Maximum;
                    
                    }
                    break;
            
            }
        }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return result;
    }
    // $ANTLR end "aggregateFunction"

    // $ANTLR start "functionCall"
    // Oql.g:216:1: functionCall[OqlScope scope] returns [FunctionCall result] : ( castExpr[scope] | coalesceExpr[scope] | dateDiffExpr[scope] | datePartExpr[scope] | roundExpr[scope] | rangeExpr[scope] | functionCallExpr[scope] );
    public OqlParser.functionCall_return functionCall(OqlScope scope) // throws RecognitionException [1]
    {   
        // Dispatches on the first token alone to one of seven function forms and passes the
        // sub-rule's node up as a plain Expr.
        OqlParser.functionCall_return retval = new OqlParser.functionCall_return();
        retval.Start = input.LT(1);
    
        OqlParser.castExpr_return castExpr6 = default(OqlParser.castExpr_return);
    
        OqlParser.coalesceExpr_return coalesceExpr7 = default(OqlParser.coalesceExpr_return);
    
        OqlParser.dateDiffExpr_return dateDiffExpr8 = default(OqlParser.dateDiffExpr_return);
    
        OqlParser.datePartExpr_return datePartExpr9 = default(OqlParser.datePartExpr_return);
    
        OqlParser.roundExpr_return roundExpr10 = default(OqlParser.roundExpr_return);
    
        OqlParser.rangeExpr_return rangeExpr11 = default(OqlParser.rangeExpr_return);
    
        OqlParser.functionCallExpr_return functionCallExpr12 = default(OqlParser.functionCallExpr_return);
        
        
        try 
    	{
            // Oql.g:217:5: ( castExpr[scope] | coalesceExpr[scope] | dateDiffExpr[scope] | datePartExpr[scope] | roundExpr[scope] | rangeExpr[scope] | functionCallExpr[scope] )
            int alt5 = 7;
            // CAST, COALESCE, DATEDIFF, DATEPART and ROUND each select their own rule; an
            // IDENTIFIER goes to functionCallExpr, and any other token throws
            // NoViableAltException.
            switch ( input.LA(1) ) 
            {
            case CAST:
            	{
                alt5 = 1;
                }
                break;
            case COALESCE:
            	{
                alt5 = 2;
                }
                break;
            case DATEDIFF:
            	{
                alt5 = 3;
                }
                break;
            case DATEPART:
            	{
                alt5 = 4;
                }
                break;
            case ROUND:
            	{
                alt5 = 5;
                }
                break;
            // RANGEBEGIN and RANGEEND both go to rangeExpr, which tells them apart itself.
            case RANGEBEGIN:
            case RANGEEND:
            	{
                alt5 = 6;
                }
                break;
            case IDENTIFIER:
            	{
                alt5 = 7;
                }
                break;
            	default:
            	    NoViableAltException nvae_d5s0 =
            	        new NoViableAltException("", 55, 0, input);
            
            	    throw nvae_d5s0;
            }
            
            switch (alt5) 
            {
                case 1 :
                    // Oql.g:218:7: castExpr[scope]
                    {
                    	PushFollow(FOLLOW_castExpr_in_functionCall2136);
                    	castExpr6 = castExpr(scope);
                    	 state._fsp--;
                    	// Each branch copies the sub-rule's result, or null if it returned no
                    	// scope; the same pattern repeats in every branch.
                    	retval.result = castExpr6!=null ? castExpr6.result : null;
                    
                    }
                    break;
                case 2 :
                    // Oql.g:221:7: coalesceExpr[scope]
                    {
                    	PushFollow(FOLLOW_coalesceExpr_in_functionCall2146);
                    	coalesceExpr7 = coalesceExpr(scope);
                    	 state._fsp--;
                    	retval.result = coalesceExpr7!=null ? coalesceExpr7.result : null;
                    
                    }
                    break;
                case 3 :
                    // Oql.g:224:7: dateDiffExpr[scope]
                    {
                    	PushFollow(FOLLOW_dateDiffExpr_in_functionCall2155);
                    	dateDiffExpr8 = dateDiffExpr(scope);
                    	 state._fsp--;
                    	retval.result = dateDiffExpr8!=null ? dateDiffExpr8.result : null;
                    
                    }
                    break;
                case 4 :
                    // Oql.g:227:7: datePartExpr[scope]
                    {
                    	PushFollow(FOLLOW_datePartExpr_in_functionCall2164);
                    	datePartExpr9 = datePartExpr(scope);
                    	 state._fsp--;
                    	retval.result = datePartExpr9!=null ? datePartExpr9.result : null;
                    
                    }
                    break;
                case 5 :
                    // Oql.g:230:7: roundExpr[scope]
                    {
                    	PushFollow(FOLLOW_roundExpr_in_functionCall2173);
                    	roundExpr10 = roundExpr(scope);
                    	 state._fsp--;
                    	retval.result = roundExpr10!=null ? roundExpr10.result : null;
                    
                    }
                    break;
                case 6 :
                    // Oql.g:235:5: rangeExpr[scope]
                    {
                    	PushFollow(FOLLOW_rangeExpr_in_functionCall2184);
                    	rangeExpr11 = rangeExpr(scope);
                    	 state._fsp--;
                    	retval.result = rangeExpr11!=null ? rangeExpr11.result : null;
                    
                    }
                    break;
                case 7 :
                    // Oql.g:238:7: functionCallExpr[scope]
                    {
                    	PushFollow(FOLLOW_functionCallExpr_in_functionCall2195);
                    	functionCallExpr12 = functionCallExpr(scope);
                    	 state._fsp--;
                    	retval.result = functionCallExpr12!=null ? functionCallExpr12.result : null;
                    
                    }
                    break;
            
            }
            retval.Stop = input.LT(-1);
            // The cast, coalesce and date rules in this file already set a Range over the same
            // tokens; this sets it again from functionCall's own start token, which is the same
            // first token.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "functionCall"

    public class functionCall_return : ParserRuleReturnScope {
        /// <summary>
        /// Typed as Expr because the branches yield different node types.
        /// </summary>
        public Expr result;
    };

    // $ANTLR start "castExpr"
    // Oql.g:241:1: castExpr[OqlScope scope] returns [CastExpr result] : CAST LPAREN expr[scope] AS dataType RPAREN ;
    public OqlParser.castExpr_return castExpr(OqlScope scope) // throws RecognitionException [1]
    {   
        // Parses CAST ( expr AS type ), for example CAST(x AS INTEGER), into a CastExpr of the
        // expression and the type token.
        OqlParser.castExpr_return retval = new OqlParser.castExpr_return();
        retval.Start = input.LT(1);
    
        OqlParser.dataType_return dataType13 = default(OqlParser.dataType_return);
    
        OqlParser.expr_return expr14 = default(OqlParser.expr_return);
        
        
        try 
    	{
            // Oql.g:242:5: ( CAST LPAREN expr[scope] AS dataType RPAREN )
            // Oql.g:242:7: CAST LPAREN expr[scope] AS dataType RPAREN
            {
            	Match(input,CAST,FOLLOW_CAST_in_castExpr2220); 
            	Match(input,LPAREN,FOLLOW_LPAREN_in_castExpr2222); 
            	PushFollow(FOLLOW_expr_in_castExpr2224);
            	// expr parses the value to convert, in the caller's scope.
            	expr14 = expr(scope);
            	 state._fsp--;
            	Match(input,AS,FOLLOW_AS_in_castExpr2227); 
            	// After AS, and only with auto-completion on, a CastAsState built from context is
            	// pushed, so the state stack reflects the data-type slot while dataType runs.
            	if (autoCompletionEnabled) { autoCompletion.Push(new CastAsState(context)); }
            	PushFollow(FOLLOW_dataType_in_castExpr2235);
            	dataType13 = dataType();
            	 state._fsp--;
            	// The state is popped only if IsAfter holds for dataType's first token, otherwise
            	// it stays on the stack; this test uses Start, while the date rules test the Stop
            	// token of datePartType.
            	if (autoCompletionEnabled) {  if (IsAfter(dataType13!=null?((IToken)dataType13.Start):null)) { autoCompletion.Pop(); }  }
            	Match(input,RPAREN,FOLLOW_RPAREN_in_castExpr2243); 
            	// Either part is null if its rule returned no scope.
            	retval.result = new CastExpr(expr14!=null ? expr14.result : null, dataType13!=null ? dataType13.result : null);
            
            }
            
            retval.Stop = input.LT(-1);
            // The range runs from CAST through the closing parenthesis.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "castExpr"

    public class castExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The cast node pairing the expression with its target type token.
        /// </summary>
        public CastExpr result;
    };

    // $ANTLR start "dataType"
    // Oql.g:245:1: dataType returns [IToken result] : ( BOOLEAN | DATETIME | DECIMAL | FLOAT | INTEGER | LONG | STRING | IDENTIFIER );
    public OqlParser.dataType_return dataType() // throws RecognitionException [1]
    {   
        // Accepts one of seven type keywords or an IDENTIFIER and returns the matched token
        // itself, not an AST node.
        OqlParser.dataType_return retval = new OqlParser.dataType_return();
        retval.Start = input.LT(1);
    
        IToken BOOLEAN15 = null;
        IToken DATETIME16 = null;
        IToken DECIMAL17 = null;
        IToken FLOAT18 = null;
        IToken INTEGER19 = null;
        IToken LONG20 = null;
        IToken STRING21 = null;
        IToken IDENTIFIER22 = null;
        
        try 
    	{
            // Oql.g:246:5: ( BOOLEAN | DATETIME | DECIMAL | FLOAT | INTEGER | LONG | STRING | IDENTIFIER )
            int alt6 = 8;
            // Each type keyword has its own branch, but every branch does the same thing: match
            // the token and store it.
            switch ( input.LA(1) ) 
            {
            case BOOLEAN:
            	{
                alt6 = 1;
                }
                break;
            case DATETIME:
            	{
                alt6 = 2;
                }
                break;
            case DECIMAL:
            	{
                alt6 = 3;
                }
                break;
            case FLOAT:
            	{
                alt6 = 4;
                }
                break;
            case INTEGER:
            	{
                alt6 = 5;
                }
                break;
            case LONG:
            	{
                alt6 = 6;
                }
                break;
            case STRING:
            	{
                alt6 = 7;
                }
                break;
            case IDENTIFIER:
            	{
                alt6 = 8;
                }
                break;
            	default:
            	    NoViableAltException nvae_d6s0 =
            	        new NoViableAltException("", 56, 0, input);
            
            	    throw nvae_d6s0;
            }
            
            switch (alt6) 
            {
                case 1 :
                    // Oql.g:247:7: BOOLEAN
                    {
                    	BOOLEAN15 = (IToken)Match(input,BOOLEAN,FOLLOW_BOOLEAN_in_dataType2264); 
                    	retval.result = BOOLEAN15;
                    
                    }
                    break;
                case 2 :
                    // Oql.g:248:7: DATETIME
                    {
                    	DATETIME16 = (IToken)Match(input,DATETIME,FOLLOW_DATETIME_in_dataType2275); 
                    	retval.result = DATETIME16;
                    
                    }
                    break;
                case 3 :
                    // Oql.g:249:7: DECIMAL
                    {
                    	DECIMAL17 = (IToken)Match(input,DECIMAL,FOLLOW_DECIMAL_in_dataType2285); 
                    	retval.result = DECIMAL17;
                    
                    }
                    break;
                case 4 :
                    // Oql.g:250:7: FLOAT
                    {
                    	FLOAT18 = (IToken)Match(input,FLOAT,FOLLOW_FLOAT_in_dataType2296); 
                    	retval.result = FLOAT18;
                    
                    }
                    break;
                case 5 :
                    // Oql.g:251:7: INTEGER
                    {
                    	INTEGER19 = (IToken)Match(input,INTEGER,FOLLOW_INTEGER_in_dataType2307); 
                    	retval.result = INTEGER19;
                    
                    }
                    break;
                case 6 :
                    // Oql.g:252:7: LONG
                    {
                    	LONG20 = (IToken)Match(input,LONG,FOLLOW_LONG_in_dataType2318); 
                    	retval.result = LONG20;
                    
                    }
                    break;
                case 7 :
                    // Oql.g:253:7: STRING
                    {
                    	STRING21 = (IToken)Match(input,STRING,FOLLOW_STRING_in_dataType2329); 
                    	retval.result = STRING21;
                    
                    }
                    break;
                case 8 :
                    // Oql.g:254:7: IDENTIFIER
                    {
                    	IDENTIFIER22 = (IToken)Match(input,IDENTIFIER,FOLLOW_IDENTIFIER_in_dataType2337); 
                    	// An IDENTIFIER is accepted as a type name with no check here.
                    	retval.result = IDENTIFIER22;
                    
                    }
                    break;
            
            }
            // Stop is set but no Range is built, since the result is a token that already carries
            // its own line and column.
            retval.Stop = input.LT(-1);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "dataType"

    public class dataType_return : ParserRuleReturnScope {
        /// <summary>
        /// The matched type token, for example INTEGER from CAST(x AS INTEGER).
        /// </summary>
        public IToken result;
    };

    // $ANTLR start "coalesceExpr"
    // Oql.g:257:1: coalesceExpr[OqlScope scope] returns [CoalesceExpr result] : COALESCE LPAREN first= expr[scope] ( COMMA restexpr= expr[scope] )* RPAREN ;
    public OqlParser.coalesceExpr_return coalesceExpr(OqlScope scope) // throws RecognitionException [1]
    {   
        // Parses COALESCE with one or more comma-separated expressions in parentheses.
        OqlParser.coalesceExpr_return retval = new OqlParser.coalesceExpr_return();
        retval.Start = input.LT(1);
    
        OqlParser.expr_return first = default(OqlParser.expr_return);
    
        OqlParser.expr_return restexpr = default(OqlParser.expr_return);
        
        
        try 
    	{
            // Oql.g:258:5: ( COALESCE LPAREN first= expr[scope] ( COMMA restexpr= expr[scope] )* RPAREN )
            // Oql.g:258:7: COALESCE LPAREN first= expr[scope] ( COMMA restexpr= expr[scope] )* RPAREN
            {
            	Match(input,COALESCE,FOLLOW_COALESCE_in_coalesceExpr2361); 
            	Match(input,LPAREN,FOLLOW_LPAREN_in_coalesceExpr2363); 
            	PushFollow(FOLLOW_expr_in_coalesceExpr2369);
            	first = expr(scope);
            	 state._fsp--;
            	// The node is created right after the first argument, so the loop can append the
            	// rest to its Arguments.
            	retval.result = new CoalesceExpr(first!=null ? first.result : null);
            	// Oql.g:261:7: ( COMMA restexpr= expr[scope] )*
            	do 
            	{
            	    int alt7 = 2;
            	    // The loop runs while the next token is COMMA; any other token ends it, and
            	    // RPAREN must then follow. For COALESCE(a, b, 0), a goes to the constructor
            	    // and the loop appends b and then 0.
            	    int LA7_0 = input.LA(1);
            	    
            	    if ( (LA7_0 == COMMA) )
            	    {
            	        alt7 = 1;
            	    }
            	    
            	    if (alt7 != 1)
            	    {
            	        break;
            	    }
            	
            	    // Oql.g:262:9: COMMA restexpr= expr[scope]
            	    Match(input,COMMA,FOLLOW_COMMA_in_coalesceExpr2378);
            	    PushFollow(FOLLOW_expr_in_coalesceExpr2384);
            	    restexpr = expr(scope);
            	     state._fsp--;
            	    // A missing return scope is appended as null, so one entry is still added for
            	    // each comma.
            	    retval.result.Arguments.Add(restexpr!=null ? restexpr.result : null);
            	} while (true);
            	
            	// The closing parenthesis is matched only after the loop has stopped on a
            	// non-comma token.
            	Match(input,RPAREN,FOLLOW_RPAREN_in_coalesceExpr2392); 
            
            }
            
            retval.Stop = input.LT(-1);
            // The range spans COALESCE through the closing parenthesis, whatever the number of
            // arguments.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "coalesceExpr"

    public class coalesceExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The coalesce node with its argument list.
        /// </summary>
        public CoalesceExpr result;
    };

    // $ANTLR start "datePartExpr"
    // Oql.g:266:1: datePartExpr[OqlScope scope] returns [DatePartExpr result] : DATEPART LPAREN datePartType COMMA expression= expr[scope] RPAREN ;
    public OqlParser.datePartExpr_return datePartExpr(OqlScope scope) // throws RecognitionException [1]
    {   
        // Parses DATEPART ( part , expr ), for example DATEPART(part, d), into a DatePartExpr.
        OqlParser.datePartExpr_return retval = new OqlParser.datePartExpr_return();
        retval.Start = input.LT(1);
    
        OqlParser.datePartType_return datePartType23 = default(OqlParser.datePartType_return);
    
        OqlParser.expr_return expression = default(OqlParser.expr_return);
        
        
        try 
    	{
            // Oql.g:267:5: ( DATEPART LPAREN datePartType COMMA expression= expr[scope] RPAREN )
            // Oql.g:268:7: DATEPART LPAREN datePartType COMMA expression= expr[scope] RPAREN
            {
            	Match(input,DATEPART,FOLLOW_DATEPART_in_datePartExpr2415); 
            	Match(input,LPAREN,FOLLOW_LPAREN_in_datePartExpr2417); 
            	// With auto-completion on, DatePartState is pushed right after the opening
            	// parenthesis, before the part name is parsed.
            	if (autoCompletionEnabled) { autoCompletion.Push(new DatePartState(context)); }
            	PushFollow(FOLLOW_datePartType_in_datePartExpr2425);
            	datePartType23 = datePartType();
            	 state._fsp--;
            	// It is popped only if IsAfter holds for the part's last token; otherwise it stays
            	// on the stack.
            	if (autoCompletionEnabled) { if (IsAfter(datePartType23!=null?((IToken)datePartType23.Stop):null)) { autoCompletion.Pop(); } }
            	Match(input,COMMA,FOLLOW_COMMA_in_datePartExpr2433); 
            	PushFollow(FOLLOW_expr_in_datePartExpr2435);
            	expression = expr(scope);
            	 state._fsp--;
            	Match(input,RPAREN,FOLLOW_RPAREN_in_datePartExpr2438); 
            	// The datePartType result is unwrapped with .Value and paired with the parsed
            	// expression, which is null if expr returned no scope.
            	retval.result = new DatePartExpr((datePartType23 != null ? datePartType23.result : (Zenranix.Modeler.Oql.Ast.DatePartType?)null).Value, expression!=null ? expression.result : null);
            
            }
            
            retval.Stop = input.LT(-1);
            // The range runs from DATEPART through the closing parenthesis.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "datePartExpr"

    public class datePartExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The date-part node holding the part type and the expression.
        /// </summary>
        public DatePartExpr result;
    };

    // $ANTLR start "dateDiffExpr"
    // Oql.g:272:1: dateDiffExpr[OqlScope scope] returns [DateDiffExpr result] : DATEDIFF LPAREN datePartType COMMA datestart= expr[scope] COMMA dateend= expr[scope] RPAREN ;
    public OqlParser.dateDiffExpr_return dateDiffExpr(OqlScope scope) // throws RecognitionException [1]
    {   
        // Parses DATEDIFF ( part , start , end ), with the three arguments in that fixed order.
        OqlParser.dateDiffExpr_return retval = new OqlParser.dateDiffExpr_return();
        retval.Start = input.LT(1);
    
        OqlParser.expr_return datestart = default(OqlParser.expr_return);
    
        OqlParser.expr_return dateend = default(OqlParser.expr_return);
    
        OqlParser.datePartType_return datePartType24 = default(OqlParser.datePartType_return);
        
        
        try 
    	{
            // Oql.g:273:5: ( DATEDIFF LPAREN datePartType COMMA datestart= expr[scope] COMMA dateend= expr[scope] RPAREN )
            // Oql.g:274:7: DATEDIFF LPAREN datePartType COMMA datestart= expr[scope] COMMA dateend= expr[scope] RPAREN
            {
            	Match(input,DATEDIFF,FOLLOW_DATEDIFF_in_dateDiffExpr2462); 
            	Match(input,LPAREN,FOLLOW_LPAREN_in_dateDiffExpr2464); 
            	// Same auto-completion handling as in datePartExpr around the part name.
            	if (autoCompletionEnabled) { autoCompletion.Push(new DatePartState(context)); }
            	PushFollow(FOLLOW_datePartType_in_dateDiffExpr2472);
            	datePartType24 = datePartType();
            	 state._fsp--;
            	if (autoCompletionEnabled) { if (IsAfter(datePartType24!=null?((IToken)datePartType24.Stop):null)) { autoCompletion.Pop(); } }
            	Match(input,COMMA,FOLLOW_COMMA_in_dateDiffExpr2480); 
            	PushFollow(FOLLOW_expr_in_dateDiffExpr2486);
            	// The two expressions are parsed left to right: the first becomes the start date,
            	// the second the end date.
            	datestart = expr(scope);
            	 state._fsp--;
            	Match(input,COMMA,FOLLOW_COMMA_in_dateDiffExpr2489); 
            	PushFollow(FOLLOW_expr_in_dateDiffExpr2495);
            	dateend = expr(scope);
            	 state._fsp--;
            	Match(input,RPAREN,FOLLOW_RPAREN_in_dateDiffExpr2498); 
            	// Arguments go to DateDiffExpr in source order: part, start, end.
            	retval.result = new DateDiffExpr((datePartType24 != null ? datePartType24.result : (Zenranix.Modeler.Oql.Ast.DatePartType?)null).Value, datestart!=null ? datestart.result : null, dateend!=null ? dateend.result : null);
            
            }
            
            retval.Stop = input.LT(-1);
            // The range spans DATEDIFF through the closing parenthesis.
            retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
    
            }
    	catch (RecognitionException ex) 
    	{
    		ReportError(ex);
    		Recover(input, ex);
    	}
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "dateDiffExpr"

    public class dateDiffExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// The date-difference node with its part type and two date expressions.
        /// </summary>
        public DateDiffExpr result;
    };

}

}
