/*
 * Parses XPath-style constraint text, one or more bracketed predicates, into an XPathConstraint
 * tree of predicates, boolean and comparison function calls, literals, variables, function calls
 * and location paths, and records a TextRange on each node. xPathConstraint is the entry point.
 * Each rule method looks one or two tokens ahead and calls the rules below it in order of
 * precedence: predicate, expr, orExpr, andExpr, comparisonExpr, primaryExpr, then the leaf rules.
 * ReportError rethrows every recognition failure wrapped, so parsing stops at the first error.
 * With auto-completion enabled, SetText supplies the text and cursor. The rules then push
 * completion states as they enter predicates, right-hand sides and path steps, and pop them once
 * the cursor lies past that construct, while a second stack tracks which entity each path position
 * refers to.
 */
namespace  Zenranix.Modeler.XPathConstraints 
{
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;


using  Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;
using  Zenranix.Modeler.Common;
using  Zenranix.Modeler.DomainModels;

using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using Stack 		= System.Collections.Stack;
using ParserRuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;

using IDictionary	= System.Collections.IDictionary;

/// <summary>
/// Recursive-descent parser over an Antlr token stream. Its fields carry state from one rule call
/// to the next within a parse: the context, the entity stack and the completion-state stack.
/// </summary>
public class XPathConstraintParser : Parser {
    /// <summary>
    /// Display names indexed by token type. Entry 4 is BRACKET_OPEN, matching the constant of that
    /// value below, and the first four entries are the runtime's reserved types. EOF, which is -1,
    /// has no entry.
    /// </summary>
    public static readonly string[] tokenNames = new string[] {
        "<invalid>", "<EOR>", "<DOWN>", "<UP>", "BRACKET_OPEN", "BRACKET_CLOSE", "OR", "AND", "OPERATOR", "INT", "FLOAT", "STRING", "NULL", "VARIABLE", "SLASH", "IDENTIFIER", "PAREN_OPEN", "COMMA", "PAREN_CLOSE", "QUALIFIED_NAME", "DIGIT", "INCOMPLETE_STRING", "SINGLE_QUOTED_STRING", "DOUBLE_QUOTED_STRING", "LETTER_OR_UNDERSCORE", "INCOMPLETE_QUALIFIED_NAME", "WHITESPACE", "INCOMPLETE_VARIABLE", "WILDCARD"
    };
    /// <summary>
    /// Token type numbers must agree with the lexer and with the tokenNames indexes. Several
    /// lookahead tests below compare ranges of these values, for example BRACKET_CLOSE through
    /// OPERATOR (5 to 8), so renumbering changes which tokens those tests accept.
    /// </summary>
    public const int INCOMPLETE_VARIABLE = 27;
    public const int FLOAT = 10;
    public const int PAREN_OPEN = 16;
    public const int SINGLE_QUOTED_STRING = 22;
    public const int INCOMPLETE_STRING = 21;
    public const int INT = 9;
    public const int BRACKET_CLOSE = 5;
    public const int PAREN_CLOSE = 18;
    public const int VARIABLE = 13;
    public const int WHITESPACE = 26;
    public const int INCOMPLETE_QUALIFIED_NAME = 25;
    public const int DOUBLE_QUOTED_STRING = 23;
    public const int IDENTIFIER = 15;
    public const int LETTER_OR_UNDERSCORE = 24;
    public const int EOF = -1;
    public const int COMMA = 17;
    public const int WILDCARD = 28;
    public const int OR = 6;
    public const int NULL = 12;
    public const int SLASH = 14;
    public const int QUALIFIED_NAME = 19;
    public const int DIGIT = 20;
    public const int OPERATOR = 8;
    public const int AND = 7;
    public const int BRACKET_OPEN = 4;
    public const int STRING = 11;

    	/// <summary>
    	/// Source text of the constraint. Only IsAfter uses it, to turn a token's line and column
    	/// into a cursor position. It is set through SetText.
    	/// </summary>
    	private string text;
	/// <summary>
	/// Caret position within text. Conditional pops happen only once this lies beyond a construct's
	/// last token.
	/// </summary>
	private int cursor;
	/// <summary>
	/// Context passed to xPathConstraint. The rules derive entity-specific contexts from it with
	/// WithEntity and resolve entity names against it.
	/// </summary>
	private IXPathConstraintContext context;
	/// <summary>
	/// Entities the path currently stands on, with the constraint's own entity at the bottom.
	/// entityStep pushes one and path pops it for each association/entity segment, and both happen
	/// only while auto-completion is on.
	/// </summary>
	private Stack<IEntity> contextEntities = new Stack<IEntity>();
	/// <summary>
	/// While false, no rule touches either stack, so plain parsing does no completion work.
	/// </summary>
	private bool autoCompletionEnabled = false;
	/// <summary>
	/// Completion states are pushed on entering a construct and popped once it is finished. The top
	/// one is what GetAutoCompletionState reports.
	/// </summary>
	private Stack<AutoCompletionState> autoCompletion = new Stack<AutoCompletionState>();

	/// <summary>
	/// Needs calling before parsing for IsAfter to compare positions. Without it, text stays null,
	/// IsAfter returns true, and every cursor-checked pop happens.
	/// </summary>
	internal void SetText(string text, int cursor)
	{
	    this.text = text;
	    this.cursor = cursor;
	}
	
    /// <summary>
    /// Returns the top of contextEntities, or null when the stack is empty. The stack is always
    /// empty when auto-completion is off, because the only pushes are guarded by that flag.
    /// </summary>
    internal IEntity CurrentContextEntity
    {
       get { return contextEntities.Count > 0 ? contextEntities.Peek() : null; }
    }
	
	/// <summary>
	/// Must be called before xPathConstraint, which reads the flag at its start to seed both
	/// stacks.
	/// </summary>
	internal void EnableAutoCompletion()
	{
	    this.autoCompletionEnabled = true;
	}
	/// <summary>
	/// Returns the innermost completion state still on the stack after parsing, or null if none was
	/// ever pushed. A rule that throws skips its own pops, so a parse that breaks on unfinished
	/// input still leaves the state of the construct being typed on top.
	/// </summary>
	internal AutoCompletionState GetAutoCompletionState()
	{
	    return autoCompletion.Count > 0 ? autoCompletion.Peek() : null;
	}
	
	/// <summary>
	/// Replaces the runtime's report-and-recover behaviour with an exception. The first syntax
	/// error therefore aborts the whole parse and reaches the caller wrapped in
	/// WrappedRecognitionException.
	/// </summary>
	public override void ReportError(RecognitionException e) {   
	    throw new WrappedRecognitionException(e);
	}

	private bool IsAfter(IToken token)
	{
		if (text == null || token == null || token.Text == null)
			return true;
		// Zero length: only the end position is needed, which ToCursor converts from line and
		// column into an offset in text.
		int end = new TextRange(token.Line, token.CharPositionInLine + token.Text.Length, 0).ToCursor(text);
		return cursor > end;
	}


    /// <summary>
    /// Starts with fresh shared recognizer state.
    /// </summary>
    public XPathConstraintParser(ITokenStream input)
    	: this(input, new RecognizerSharedState()) {
    }

    /// <summary>
    /// The shared state holds the follow-set stack that PushFollow and the _fsp decrements below
    /// work on, along with the base Parser's error flags.
    /// </summary>
    public XPathConstraintParser(ITokenStream input, RecognizerSharedState state)
    	: base(input, state) {
        InitializeCyclicDFAs();
    }
    
    /// <summary>
    /// Lets the base Parser render token types by name in its messages.
    /// </summary>
    public override string[] TokenNames {
		get { return XPathConstraintParser.tokenNames; }
    }

    public override string GrammarFileName {
    	get { return "./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g"; }
    }



    // $ANTLR start "xPathConstraint"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:196:1: xPathConstraint[IXPathConstraintContext context] returns [XPathConstraint result] : ( predicate )+ EOF ;
    public XPathConstraint xPathConstraint(IXPathConstraintContext context) // throws RecognitionException [1]
    {   
        // Predicates are appended to this node as they are parsed. On a syntax error the exception
        // leaves the method before the return, so no partial constraint comes back.
        XPathConstraint result = new XPathConstraint();

        XPathConstraintParser.predicate_return predicate1 = default(XPathConstraintParser.predicate_return);


        // Stored for the nested rules, which build completion states from it and resolve entity
        // names against it.
        this.context = context;
        // Everything in this block runs only with auto-completion on. The constraint's own entity
        // becomes the base of the entity stack, and EmptyState becomes the base of the completion
        // stack.
        if (autoCompletionEnabled)
        {
           // Clearing drops entities left over from an earlier parse, including any that an
           // aborted parse never popped.
           contextEntities.Clear();
           contextEntities.Push(context.Entity);
           // EmptyState is what GetAutoCompletionState reports when no construct's state is left
           // above it.
           autoCompletion.Push(new EmptyState());
        }

        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:204:2: ( ( predicate )+ EOF )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:204:4: ( predicate )+ EOF
            {
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:204:4: ( predicate )+
            	int cnt1 = 0;
            	// Loops over consecutive bracketed predicates. cnt1 counts them, so input that
            	// does not begin with '[' (including empty input) fails with EarlyExitException
            	// rather than yielding an empty constraint.
            	do 
            	{
            	    int alt1 = 2;
            	    int LA1_0 = input.LA(1);
            	    
            	    // One token of lookahead: only BRACKET_OPEN starts another predicate, and any
            	    // other token ends the loop.
            	    if ( (LA1_0 == BRACKET_OPEN) )
            	    {
            	        alt1 = 1;
            	    }
            	
            	
            	    switch (alt1) 
            		{
            			case 1 :
            			    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:204:4: predicate
            			    {
            			    	// Each PushFollow is undone by the _fsp decrement right after the
            			    	// call. The two must stay paired or the follow stack gets out of
            			    	// step.
            			    	PushFollow(FOLLOW_predicate_in_xPathConstraint90);
            			    	predicate1 = predicate();
            			    	state._fsp--;

            			    	result.Predicates.Add((predicate1 != null ? predicate1.result : default(XPathPredicate)));
            			    
            			    }
            			    break;
            	
            			default:
            			    // Leaves the loop once at least one predicate has been read. The token
            			    // that stopped it must then be EOF.
            			    if (cnt1 >= 1) goto loop1;
            		            EarlyExitException eee1 =
            		                new EarlyExitException(1, input);
            		            throw eee1;
            	    }
            	    cnt1++;
            	} while (true);
            	
            	loop1:
            		;	// Stops C# compiler whinging that label 'loop1' has no statements


            	// Requires all input to be consumed, so any text after the last ']' is a syntax
            	// error.
            	Match(input,EOF,FOLLOW_EOF_in_xPathConstraint97); 

            }

        }

        	catch (RecognitionException re) 
    	{
    	    // ReportError throws, so the failure propagates out of xPathConstraint to its caller.
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return result;
    }
    // $ANTLR end "xPathConstraint"


    public class predicate_return : ParserRuleReturnScope {
        /// <summary>
        /// Predicate node. The Start and Stop tokens come from the base return scope.
        /// </summary>
        public XPathPredicate result;
    };


    // $ANTLR start "predicate"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:207:1: predicate returns [XPathPredicate result] : BRACKET_OPEN expr BRACKET_CLOSE ;
    public XPathConstraintParser.predicate_return predicate() // throws RecognitionException [1]
    {   
        // Start is the rule's first token; the node's Range is measured from it.
        XPathConstraintParser.predicate_return retval = new XPathConstraintParser.predicate_return();
        retval.Start = (IToken)input.LT(1);

        XPathConstraintParser.expr_return expr2 = default(XPathConstraintParser.expr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:208:2: ( BRACKET_OPEN expr BRACKET_CLOSE )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:208:4: BRACKET_OPEN expr BRACKET_CLOSE
            {
            	// The '[' is matched first, so the completion state below is pushed only once the
            	// parser is inside the bracket.
            	Match(input,BRACKET_OPEN,FOLLOW_BRACKET_OPEN_in_predicate117); 
            	// Inside a predicate, members of CurrentContextEntity are offered. That is the
            	// constraint's own entity at top level, or the entity named by the enclosing
            	// entity step.
            	if (autoCompletionEnabled)
            	   autoCompletion.Push(new EntityMemberState(context.WithEntity(CurrentContextEntity), true)); 
            	PushFollow(FOLLOW_expr_in_predicate125);
            	expr2 = expr();
            	state._fsp--;

            	// If the closing bracket is missing, Match throws and the state pushed above is
            	// never popped. An unfinished predicate therefore remains the reported completion
            	// state.
            	Match(input,BRACKET_CLOSE,FOLLOW_BRACKET_CLOSE_in_predicate129); 
            	retval.result = new XPathPredicate((expr2 != null ? expr2.result : default(Expr)));
            	// Pops whatever is on top without checking the cursor, unlike the cursor-checked
            	// pops in comparisonExpr, variableExpr and path.
            	if (autoCompletionEnabled)
            	    autoCompletion.Pop();

            }

            // Stop is the last consumed token, LT(-1), which here is the ']'.
            retval.Stop = (IToken)input.LT(-1);

            		// The range starts at the first token's line and column. Its length is the
            		// text rendered from the first to the last consumed token. If '[' is at column
            		// 0 and the matching ']' at column 9, with everything between rendered, the
            		// length is 10.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "predicate"


    public class expr_return : ParserRuleReturnScope {
        /// <summary>
        /// Expression node produced by orExpr.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "expr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:212:1: expr returns [Expr result] : orExpr ;
    public XPathConstraintParser.expr_return expr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.expr_return retval = new XPathConstraintParser.expr_return();
        retval.Start = (IToken)input.LT(1);

        XPathConstraintParser.orExpr_return orExpr3 = default(XPathConstraintParser.orExpr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:213:4: ( orExpr )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:213:6: orExpr
            {
            	// expr sits at the top of the expression rules and just delegates to orExpr, the
            	// lowest-precedence level. Predicates, parenthesised groups and function arguments
            	// all start here.
            	PushFollow(FOLLOW_orExpr_in_expr153);
            	orExpr3 = orExpr();
            	state._fsp--;

            	retval.result = (orExpr3 != null ? orExpr3.result : default(Expr));

            }

            retval.Stop = (IToken)input.LT(-1);

            		// Overwrites the Range that orExpr set on the same node. The new range spans
            		// the same first and last tokens.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "expr"


    public class orExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Either the single andExpr operand or the outermost OR node.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "orExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:216:1: orExpr returns [Expr result] : left= andExpr ( OR right= andExpr )* ;
    public XPathConstraintParser.orExpr_return orExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.orExpr_return retval = new XPathConstraintParser.orExpr_return();
        retval.Start = (IToken)input.LT(1);

        IToken OR4 = null;
        XPathConstraintParser.andExpr_return left = default(XPathConstraintParser.andExpr_return);

        XPathConstraintParser.andExpr_return right = default(XPathConstraintParser.andExpr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:217:2: (left= andExpr ( OR right= andExpr )* )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:217:4: left= andExpr ( OR right= andExpr )*
            {
            	// The first operand is parsed at the AND level, so 'a and b or c' groups as (a and
            	// b) or c.
            	PushFollow(FOLLOW_andExpr_in_orExpr172);
            	left = andExpr();
            	state._fsp--;

            	retval.result = (left != null ? left.result : default(Expr));
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:218:4: ( OR right= andExpr )*
            	do 
            	{
            	    int alt2 = 2;
            	    // One token of lookahead: only OR continues the loop.
            	    int LA2_0 = input.LA(1);
            	    
            	    if ( (LA2_0 == OR) )
            	    {
            	        alt2 = 1;
            	    }
            	
            	
            	    switch (alt2) 
            		{
            			case 1 :
            			    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:219:5: OR right= andExpr
            			    {
            			    	OR4=(IToken)Match(input,OR,FOLLOW_OR_in_orExpr180); 
            			    	PushFollow(FOLLOW_andExpr_in_orExpr184);
            			    	right = andExpr();
            			    	state._fsp--;

            			    	// Folds to the left: each OR wraps the accumulated result as its
            			    	// first argument, so 'a or b or c' becomes or(or(a, b), c). The
            			    	// function name is the OR token's own text.
            			    	retval.result = new FunctionCallExpr((OR4 != null ? OR4.Text : null), retval.result, (right != null ? right.result : default(Expr)));
            			    	// Recomputed on every iteration from the rule's first token to the
            			    	// last one consumed so far. Each wrapper therefore spans from the
            			    	// start of the first operand through its own right operand.
            			    	retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            			    
            			    }
            			    break;
            	
            			default:
            			    goto loop2;
            	    }
            	} while (true);
            	
            	loop2:
            		;	// Stops C# compiler whinging that label 'loop2' has no statements


            }

            // No Range is set after the loop. A lone operand passes through with the range its own
            // rule gave it.
            retval.Stop = (IToken)input.LT(-1);

        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "orExpr"


    public class andExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Either the single comparison or the outermost AND node.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "andExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:229:1: andExpr returns [Expr result] : left= comparisonExpr ( AND right= comparisonExpr )* ;
    public XPathConstraintParser.andExpr_return andExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.andExpr_return retval = new XPathConstraintParser.andExpr_return();
        retval.Start = (IToken)input.LT(1);

        IToken AND5 = null;
        XPathConstraintParser.comparisonExpr_return left = default(XPathConstraintParser.comparisonExpr_return);

        XPathConstraintParser.comparisonExpr_return right = default(XPathConstraintParser.comparisonExpr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:230:2: (left= comparisonExpr ( AND right= comparisonExpr )* )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:230:4: left= comparisonExpr ( AND right= comparisonExpr )*
            {
            	// Operands are comparisons, so AND binds tighter than OR and looser than a
            	// comparison operator.
            	PushFollow(FOLLOW_comparisonExpr_in_andExpr210);
            	left = comparisonExpr();
            	state._fsp--;

            	retval.result = (left != null ? left.result : default(Expr));
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:231:4: ( AND right= comparisonExpr )*
            	do 
            	{
            	    int alt3 = 2;
            	    int LA3_0 = input.LA(1);
            	    
            	    // Only AND continues the loop.
            	    if ( (LA3_0 == AND) )
            	    {
            	        alt3 = 1;
            	    }
            	
            	
            	    switch (alt3) 
            		{
            			case 1 :
            			    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:232:5: AND right= comparisonExpr
            			    {
            			    	AND5=(IToken)Match(input,AND,FOLLOW_AND_in_andExpr218); 
            			    	PushFollow(FOLLOW_comparisonExpr_in_andExpr222);
            			    	right = comparisonExpr();
            			    	state._fsp--;

            			    	// Same left fold as orExpr: 'a and b and c' gives and(and(a, b),
            			    	// c), named by the AND token's text.
            			    	retval.result = new FunctionCallExpr((AND5 != null ? AND5.Text : null), retval.result, (right != null ? right.result : default(Expr)));
            			    	// The range grows with each added operand and always starts at the
            			    	// first comparison.
            			    	retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            			    
            			    }
            			    break;
            	
            			default:
            			    goto loop3;
            	    }
            	} while (true);
            	
            	loop3:
            		;	// Stops C# compiler whinging that label 'loop3' has no statements


            }

            retval.Stop = (IToken)input.LT(-1);

        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "andExpr"


    public class comparisonExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Either the left primary or a binary node built from the operator.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "comparisonExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:241:1: comparisonExpr returns [Expr result] : left= primaryExpr ( OPERATOR (right= primaryExpr ) )? ;
    public XPathConstraintParser.comparisonExpr_return comparisonExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.comparisonExpr_return retval = new XPathConstraintParser.comparisonExpr_return();
        retval.Start = (IToken)input.LT(1);

        IToken OPERATOR6 = null;
        XPathConstraintParser.primaryExpr_return left = default(XPathConstraintParser.primaryExpr_return);

        XPathConstraintParser.primaryExpr_return right = default(XPathConstraintParser.primaryExpr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:242:2: (left= primaryExpr ( OPERATOR (right= primaryExpr ) )? )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:242:4: left= primaryExpr ( OPERATOR (right= primaryExpr ) )?
            {
            	// Left operand. Without an operator, this primary is returned unchanged apart from
            	// the Range set at the end of the rule.
            	PushFollow(FOLLOW_primaryExpr_in_comparisonExpr252);
            	left = primaryExpr();
            	state._fsp--;

            	retval.result = (left != null ? left.result : default(Expr));
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:243:4: ( OPERATOR (right= primaryExpr ) )?
            	int alt5 = 2;
            	int LA5_0 = input.LA(1);
            	
            	// At most one operator is allowed: after the right operand the rule returns. 'a =
            	// b = c' leaves a second OPERATOR that no caller accepts, so it fails unless
            	// parenthesised.
            	if ( (LA5_0 == OPERATOR) )
            	{
            	    alt5 = 1;
            	}
            	switch (alt5) 
            	{
            	    case 1 :
            	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:244:5: OPERATOR (right= primaryExpr )
            	        {
            	        	OPERATOR6=(IToken)Match(input,OPERATOR,FOLLOW_OPERATOR_in_comparisonExpr263); 
            	        	// Pushed after the operator is matched. A cursor right after the
            	        	// operator, with no right operand typed yet, then sees a
            	        	// right-hand-side state carrying the left expression and the current
            	        	// entity context.
            	        	if ( autoCompletionEnabled )
            	        	    autoCompletion.Push(new RhsExpressionState(context.WithEntity(CurrentContextEntity), (left != null ? left.result : default(Expr))));
            	        	PushFollow(FOLLOW_primaryExpr_in_comparisonExpr275);
            	        	right = primaryExpr();
            	        	state._fsp--;

            	        	// Binary node named by the operator token's text, with the left
            	        	// operand as the first argument and the right operand as the second.
            	        	retval.result = new FunctionCallExpr((OPERATOR6 != null ? OPERATOR6.Text : null), retval.result, (right != null ? right.result : default(Expr)));
            	        	// Pops only when the cursor is past the right operand's last token.
            	        	// While the cursor is at or inside that operand, the state stays so
            	        	// the operand can be completed.
            	        	if ( autoCompletionEnabled )
            	        	    if (this.IsAfter((right != null ? ((IToken)right.Stop) : default(IToken))))
            	        	        autoCompletion.Pop();
            	        
            	        }
            	        break;
            	
            	}

            }

            retval.Stop = (IToken)input.LT(-1);

            		// Covers the left operand through the right one, or just the left operand when
            		// there is no operator. This overwrites the range primaryExpr set on that same
            		// node.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "comparisonExpr"


    public class primaryExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Node for one operand: literal, variable, call, path or grouped expression.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "primaryExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:264:1: primaryExpr returns [Expr result] : ( literalExpr | variableExpr | functionCall | locationPath | PAREN_OPEN expr PAREN_CLOSE );
    public XPathConstraintParser.primaryExpr_return primaryExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.primaryExpr_return retval = new XPathConstraintParser.primaryExpr_return();
        retval.Start = (IToken)input.LT(1);

        XPathConstraintParser.literalExpr_return literalExpr7 = default(XPathConstraintParser.literalExpr_return);

        XPathConstraintParser.variableExpr_return variableExpr8 = default(XPathConstraintParser.variableExpr_return);

        XPathConstraintParser.functionCall_return functionCall9 = default(XPathConstraintParser.functionCall_return);

        XPathConstraintParser.locationPath_return locationPath10 = default(XPathConstraintParser.locationPath_return);

        XPathConstraintParser.expr_return expr11 = default(XPathConstraintParser.expr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:265:2: ( literalExpr | variableExpr | functionCall | locationPath | PAREN_OPEN expr PAREN_CLOSE )
            int alt6 = 5;
            // Picks the alternative from the first token: a literal token, a variable, an
            // identifier (decided by the next token), a qualified name as a path, or '(' for
            // grouping. Any other token fails with NoViableAltException.
            switch ( input.LA(1) ) 
            {
            case INT:
            case FLOAT:
            case STRING:
            case NULL:
            	{
                alt6 = 1;
                }
                break;
            case VARIABLE:
            	{
                alt6 = 2;
                }
                break;
            case IDENTIFIER:
            	{
                // An identifier needs a second token of lookahead. Followed by '(' it is a
                // function call. Followed by ']', OR, AND, OPERATOR, ',' or ')' it is an attribute
                // path.
                int LA6_3 = input.LA(2);
                
                if ( (LA6_3 == PAREN_OPEN) )
                {
                    alt6 = 3;
                }
                else if ( ((LA6_3 >= BRACKET_CLOSE && LA6_3 <= OPERATOR) || (LA6_3 >= COMMA && LA6_3 <= PAREN_CLOSE)) )
                {
                    alt6 = 4;
                }
                else 
                {
                    // Any other token after an identifier fails here, for example '/', end of
                    // input or another identifier.
                    NoViableAltException nvae_d6s3 =
                        new NoViableAltException("", 5, 3, input);
                
                    throw nvae_d6s3;
                }
                }
                break;
            // A qualified name always begins a location path through an association step.
            case QUALIFIED_NAME:
            	{
                alt6 = 4;
                }
                break;
            case PAREN_OPEN:
            	{
                alt6 = 5;
                }
                break;
            	default:
            	    NoViableAltException nvae_d6s0 =
            	        new NoViableAltException("", 5, 0, input);
            	
            	    throw nvae_d6s0;
            }
            
            switch (alt6) 
            {
                case 1 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:266:4: literalExpr
                    {
                    	PushFollow(FOLLOW_literalExpr_in_primaryExpr305);
                    	literalExpr7 = literalExpr();
                    	state._fsp--;

                    	retval.result = (literalExpr7 != null ? literalExpr7.result : default(Expr));

                    }
                    break;
                case 2 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:267:4: variableExpr
                    {
                    	PushFollow(FOLLOW_variableExpr_in_primaryExpr312);
                    	variableExpr8 = variableExpr();
                    	state._fsp--;

                    	retval.result = (variableExpr8 != null ? variableExpr8.result : default(VariableExpr));

                    }
                    break;
                case 3 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:268:4: functionCall
                    {
                    	PushFollow(FOLLOW_functionCall_in_primaryExpr319);
                    	functionCall9 = functionCall();
                    	state._fsp--;

                    	retval.result = (functionCall9 != null ? functionCall9.result : default(FunctionCallExpr));

                    }
                    break;
                case 4 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:269:4: locationPath
                    {
                    	PushFollow(FOLLOW_locationPath_in_primaryExpr326);
                    	locationPath10 = locationPath();
                    	state._fsp--;

                    	retval.result = (locationPath10 != null ? locationPath10.result : default(LocationPath));

                    }
                    break;
                case 5 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:270:4: PAREN_OPEN expr PAREN_CLOSE
                    {
                    	// Parenthesised expression. The inner expr node itself is returned, not
                    	// wrapped in another node.
                    	Match(input,PAREN_OPEN,FOLLOW_PAREN_OPEN_in_primaryExpr335); 
                    	PushFollow(FOLLOW_expr_in_primaryExpr337);
                    	expr11 = expr();
                    	state._fsp--;

                    	Match(input,PAREN_CLOSE,FOLLOW_PAREN_CLOSE_in_primaryExpr339); 
                    	retval.result = (expr11 != null ? expr11.result : default(Expr));

                    }
                    break;

            }
            retval.Stop = (IToken)input.LT(-1);

            		// Overwrites the node's Range with the span of this primary. In the grouped
            		// case, that widens the inner expression's range to include both parentheses,
            		// so '(a)' gets length 3.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "primaryExpr"


    public class literalExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Literal node holding a long, a double, a string token or null.
        /// </summary>
        public Expr result;
    };


    // $ANTLR start "literalExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:274:1: literalExpr returns [Expr result] : ( INT | FLOAT | STRING | NULL );
    public XPathConstraintParser.literalExpr_return literalExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.literalExpr_return retval = new XPathConstraintParser.literalExpr_return();
        retval.Start = (IToken)input.LT(1);

        IToken INT12 = null;
        IToken FLOAT13 = null;
        IToken STRING14 = null;

        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:275:2: ( INT | FLOAT | STRING | NULL )
            int alt7 = 4;
            // Only the four literal token types are accepted; anything else fails with
            // NoViableAltException.
            switch ( input.LA(1) ) 
            {
            case INT:
            	{
                alt7 = 1;
                }
                break;
            case FLOAT:
            	{
                alt7 = 2;
                }
                break;
            case STRING:
            	{
                alt7 = 3;
                }
                break;
            case NULL:
            	{
                alt7 = 4;
                }
                break;
            	default:
            	    NoViableAltException nvae_d7s0 =
            	        new NoViableAltException("", 6, 0, input);
            	
            	    throw nvae_d7s0;
            }
            
            switch (alt7) 
            {
                case 1 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:275:4: INT
                    {
                    	INT12=(IToken)Match(input,INT,FOLLOW_INT_in_literalExpr361); 
                    	// Integer literals become a long through AntlrUtil.ParseLong. The input
                    	// stream is passed along with the token text.
                    	retval.result = new LiteralExpr(AntlrUtil.ParseLong((INT12 != null ? INT12.Text : null), input));

                    }
                    break;
                case 2 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:276:4: FLOAT
                    {
                    	FLOAT13=(IToken)Match(input,FLOAT,FOLLOW_FLOAT_in_literalExpr368); 
                    	// Decimal literals become a double through AntlrUtil.ParseDouble, which is
                    	// called the same way as ParseLong.
                    	retval.result = new LiteralExpr(AntlrUtil.ParseDouble((FLOAT13 != null ? FLOAT13.Text : null), input));

                    }
                    break;
                case 3 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:277:4: STRING
                    {
                    	STRING14=(IToken)Match(input,STRING,FOLLOW_STRING_in_literalExpr375); 
                    	// String literals pass the token itself to LiteralExpr rather than its
                    	// text.
                    	retval.result = new LiteralExpr(STRING14);

                    }
                    break;
                case 4 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:278:4: NULL
                    {
                    	Match(input,NULL,FOLLOW_NULL_in_literalExpr382); 
                    	// NULL becomes a literal whose value is null.
                    	retval.result = new LiteralExpr(null);

                    }
                    break;

            }
            retval.Stop = (IToken)input.LT(-1);

            		// The range covers just the one literal token.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "literalExpr"


    public class variableExpr_return : ParserRuleReturnScope {
        /// <summary>
        /// Variable node. Member is set only when a '/' step follows the variable.
        /// </summary>
        public VariableExpr result;
    };


    // $ANTLR start "variableExpr"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:281:1: variableExpr returns [VariableExpr result] : VARIABLE ( SLASH (step= attributeStep | memberStep= associationStep ) )? ;
    public XPathConstraintParser.variableExpr_return variableExpr() // throws RecognitionException [1]
    {   
        XPathConstraintParser.variableExpr_return retval = new XPathConstraintParser.variableExpr_return();
        retval.Start = (IToken)input.LT(1);

        IToken VARIABLE15 = null;
        XPathConstraintParser.attributeStep_return step = default(XPathConstraintParser.attributeStep_return);

        XPathConstraintParser.associationStep_return memberStep = default(XPathConstraintParser.associationStep_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:282:2: ( VARIABLE ( SLASH (step= attributeStep | memberStep= associationStep ) )? )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:282:4: VARIABLE ( SLASH (step= attributeStep | memberStep= associationStep ) )?
            {
            	// The variable token becomes the node, and an optional single step may follow it.
            	VARIABLE15=(IToken)Match(input,VARIABLE,FOLLOW_VARIABLE_in_variableExpr404); 
            	retval.result = new VariableExpr(VARIABLE15);
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:283:4: ( SLASH (step= attributeStep | memberStep= associationStep ) )?
            	int alt9 = 2;
            	int LA9_0 = input.LA(1);
            	
            	// At most one step can follow the variable: an attribute by identifier or an
            	// association by qualified name. Nothing after that step is parsed in this rule.
            	if ( (LA9_0 == SLASH) )
            	{
            	    alt9 = 1;
            	}
            	switch (alt9) 
            	{
            	    case 1 :
            	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:284:5: SLASH (step= attributeStep | memberStep= associationStep )
            	        {
            	        	Match(input,SLASH,FOLLOW_SLASH_in_variableExpr415); 
            	        	// The state names the variable by its token text minus the first
            	        	// character, so a 5-character token gives its last 4 characters. It is
            	        	// pushed after '/', so a cursor right after the slash is offered the
            	        	// variable's members.
            	        	if ( autoCompletionEnabled )
            	        	    autoCompletion.Push(new VariableMemberState(VARIABLE15.Text.Substring(1), context)); 
            	        	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:285:6: (step= attributeStep | memberStep= associationStep )
            	        	int alt8 = 2;
            	        	int LA8_0 = input.LA(1);
            	        	
            	        	// Identifier selects attributeStep and qualified name selects
            	        	// associationStep. A '/' followed by any other token fails.
            	        	if ( (LA8_0 == IDENTIFIER) )
            	        	{
            	        	    alt8 = 1;
            	        	}
            	        	else if ( (LA8_0 == QUALIFIED_NAME) )
            	        	{
            	        	    alt8 = 2;
            	        	}
            	        	else 
            	        	{
            	        	    NoViableAltException nvae_d8s0 =
            	        	        new NoViableAltException("", 7, 0, input);
            	        	
            	        	    throw nvae_d8s0;
            	        	}
            	        	switch (alt8) 
            	        	{
            	        	    case 1 :
            	        	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:285:8: step= attributeStep
            	        	        {
            	        	        	PushFollow(FOLLOW_attributeStep_in_variableExpr431);
            	        	        	step = attributeStep();
            	        	        	state._fsp--;

            	        	        	// The attribute step becomes the variable's Member.
            	        	        	retval.result.Member = (step != null ? step.result : default(XPathStep));
            	        	        	if ( autoCompletionEnabled ) {
            	        	        	    // Popped only once the cursor is past the attribute
            	        	        	    // token. Otherwise the variable-member state stays on
            	        	        	    // top.
            	        	        	    if (this.IsAfter((step != null ? ((IToken)step.Stop) : default(IToken)))) 
            	        	        	        autoCompletion.Pop();
            	        	        	}
            	        	        
            	        	        }
            	        	        break;
            	        	    case 2 :
            	        	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:295:8: memberStep= associationStep
            	        	        {
            	        	        	PushFollow(FOLLOW_associationStep_in_variableExpr444);
            	        	        	memberStep = associationStep();
            	        	        	state._fsp--;

            	        	        	// Association steps reached from a variable are flagged
            	        	        	// IsVariableMember. The cast relies on Member holding the
            	        	        	// AssociationStep assigned just before it.
            	        	        	retval.result.Member = (memberStep != null ? memberStep.result : default(AssociationStep)); ((AssociationStep)retval.result.Member).IsVariableMember = true;
            	        	        	if ( autoCompletionEnabled ) {
            	        	        	    if (this.IsAfter((memberStep != null ? ((IToken)memberStep.Stop) : default(IToken)))) 	// Check IsAfter at the test, or else an empty broken path will break the whole query
            	        	        	        autoCompletion.Pop();		// Needed for the case where the last step is an association
            	        	        	}
            	        	        
            	        	        }
            	        	        break;
            	        	
            	        	}

            	        }
            	        break;
            	
            	}

            }

            retval.Stop = (IToken)input.LT(-1);

            		// The range covers the variable and its step, if there is one.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "variableExpr"


    public class functionCall_return : ParserRuleReturnScope {
        /// <summary>
        /// Call node whose Arguments list grows as arguments are parsed.
        /// </summary>
        public FunctionCallExpr result;
    };


    // $ANTLR start "functionCall"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:315:1: functionCall returns [FunctionCallExpr result] : IDENTIFIER PAREN_OPEN (e1= expr ( COMMA e2= expr )* )? PAREN_CLOSE ;
    public XPathConstraintParser.functionCall_return functionCall() // throws RecognitionException [1]
    {   
        XPathConstraintParser.functionCall_return retval = new XPathConstraintParser.functionCall_return();
        retval.Start = (IToken)input.LT(1);

        IToken IDENTIFIER16 = null;
        XPathConstraintParser.expr_return e1 = default(XPathConstraintParser.expr_return);

        XPathConstraintParser.expr_return e2 = default(XPathConstraintParser.expr_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:317:2: ( IDENTIFIER PAREN_OPEN (e1= expr ( COMMA e2= expr )* )? PAREN_CLOSE )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:317:4: IDENTIFIER PAREN_OPEN (e1= expr ( COMMA e2= expr )* )? PAREN_CLOSE
            {
            	// The name and '(' are both mandatory. The node is created with no arguments and
            	// then filled as each expression is parsed.
            	IDENTIFIER16=(IToken)Match(input,IDENTIFIER,FOLLOW_IDENTIFIER_in_functionCall480); 
            	Match(input,PAREN_OPEN,FOLLOW_PAREN_OPEN_in_functionCall482); 
            	retval.result = new FunctionCallExpr((IDENTIFIER16 != null ? IDENTIFIER16.Text : null), new Expr[] {});
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:319:4: (e1= expr ( COMMA e2= expr )* )?
            	int alt11 = 2;
            	int LA11_0 = input.LA(1);
            	
            	// An argument list starts only at a token that can begin an expression: a literal,
            	// a variable, an identifier, '(' or a qualified name. On ')' the list stays empty,
            	// so 'f()' has zero arguments.
            	if ( ((LA11_0 >= INT && LA11_0 <= VARIABLE) || (LA11_0 >= IDENTIFIER && LA11_0 <= PAREN_OPEN) || LA11_0 == QUALIFIED_NAME) )
            	{
            	    alt11 = 1;
            	}
            	switch (alt11) 
            	{
            	    case 1 :
            	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:319:6: e1= expr ( COMMA e2= expr )*
            	        {
            	        	PushFollow(FOLLOW_expr_in_functionCall495);
            	        	e1 = expr();
            	        	state._fsp--;

            	        	// Each argument is a full expression, so 'f(a or b, c)' gets two
            	        	// arguments, the first of them an OR node.
            	        	retval.result.Arguments.Add((e1 != null ? e1.result : default(Expr)));
            	        	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:320:4: ( COMMA e2= expr )*
            	        	do 
            	        	{
            	        	    int alt10 = 2;
            	        	    int LA10_0 = input.LA(1);
            	        	    
            	        	    // Each ',' must be followed by another expression. In 'f(a,)',
            	        	    // primaryExpr meets ')' and fails.
            	        	    if ( (LA10_0 == COMMA) )
            	        	    {
            	        	        alt10 = 1;
            	        	    }
            	        	
            	        	
            	        	    switch (alt10) 
            	        		{
            	        			case 1 :
            	        			    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:320:6: COMMA e2= expr
            	        			    {
            	        			    	Match(input,COMMA,FOLLOW_COMMA_in_functionCall504); 
            	        			    	PushFollow(FOLLOW_expr_in_functionCall508);
            	        			    	e2 = expr();
            	        			    	state._fsp--;

            	        			    	retval.result.Arguments.Add((e2 != null ? e2.result : default(Expr)));
            	        			    
            	        			    }
            	        			    break;
            	        	
            	        			default:
            	        			    goto loop10;
            	        	    }
            	        	} while (true);
            	        	
            	        	loop10:
            	        		;	// Stops C# compiler whinging that label 'loop10' has no statements


            	        }
            	        break;
            	
            	}

            	// The closing parenthesis is required after the last argument.
            	Match(input,PAREN_CLOSE,FOLLOW_PAREN_CLOSE_in_functionCall522); 

            }

            retval.Stop = (IToken)input.LT(-1);

            		// The range runs from the function name through ')'.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "functionCall"


    public class locationPath_return : ParserRuleReturnScope {
        /// <summary>
        /// Path node wrapping the first step of the chain.
        /// </summary>
        public LocationPath result;
    };


    // $ANTLR start "locationPath"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:330:1: locationPath returns [LocationPath result] : path ;
    public XPathConstraintParser.locationPath_return locationPath() // throws RecognitionException [1]
    {   
        XPathConstraintParser.locationPath_return retval = new XPathConstraintParser.locationPath_return();
        retval.Start = (IToken)input.LT(1);

        XPathConstraintParser.path_return path17 = default(XPathConstraintParser.path_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:331:2: ( path )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:331:4: path
            {
            	PushFollow(FOLLOW_path_in_locationPath542);
            	path17 = path();
            	state._fsp--;

            	// Wraps the first step built by path. Any further steps hang off that step rather
            	// than off this node.
            	retval.result = new LocationPath((path17 != null ? path17.result : default(XPathStep)));

            }

            retval.Stop = (IToken)input.LT(-1);

            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "locationPath"


    public class path_return : ParserRuleReturnScope {
        /// <summary>
        /// First step of a chain: an AttributeStep, or an AssociationStep with the rest nested
        /// under it.
        /// </summary>
        public XPathStep result;
    };


    // $ANTLR start "path"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:334:1: path returns [XPathStep result] : ( attributeStep | associationStep ( SLASH entityStep ( SLASH path )? )? );
    public XPathConstraintParser.path_return path() // throws RecognitionException [1]
    {   
        XPathConstraintParser.path_return retval = new XPathConstraintParser.path_return();
        retval.Start = (IToken)input.LT(1);

        XPathConstraintParser.path_return qualifiedPath = default(XPathConstraintParser.path_return);

        XPathConstraintParser.attributeStep_return attribute = default(XPathConstraintParser.attributeStep_return);

        XPathConstraintParser.associationStep_return assoc = default(XPathConstraintParser.associationStep_return);

        XPathConstraintParser.entityStep_return entity = default(XPathConstraintParser.entityStep_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:335:2: ( attributeStep | associationStep ( SLASH entityStep ( SLASH path )? )? )
            int alt14 = 2;
            // An identifier is a one-step attribute path that ends the chain. A qualified name
            // starts an association step that may continue.
            int LA14_0 = input.LA(1);
            
            if ( (LA14_0 == IDENTIFIER) )
            {
                alt14 = 1;
            }
            else if ( (LA14_0 == QUALIFIED_NAME) )
            {
                alt14 = 2;
            }
            else 
            {
                // After an entity's '/', any token other than an identifier or a qualified name
                // fails here.
                NoViableAltException nvae_d14s0 =
                    new NoViableAltException("", 13, 0, input);
            
                throw nvae_d14s0;
            }
            switch (alt14) 
            {
                case 1 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:336:4: attributeStep
                    {
                    	PushFollow(FOLLOW_attributeStep_in_path564);
                    	attribute = attributeStep();
                    	state._fsp--;

                    	// An attribute ends the chain; no step can follow it.
                    	retval.result = (attribute != null ? attribute.result : default(AttributeStep));

                    }
                    break;
                case 2 :
                    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:337:4: associationStep ( SLASH entityStep ( SLASH path )? )?
                    {
                    	PushFollow(FOLLOW_associationStep_in_path571);
                    	assoc = associationStep();
                    	state._fsp--;

                    	// The association step is what path returns. An entity step and any deeper
                    	// path are attached beneath it.
                    	AssociationStep last = (assoc != null ? assoc.result : default(AssociationStep));
                    	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:338:5: ( SLASH entityStep ( SLASH path )? )?
                    	int alt13 = 2;
                    	int LA13_0 = input.LA(1);
                    	
                    	// Without a following '/', the association stands alone as the whole path.
                    	if ( (LA13_0 == SLASH) )
                    	{
                    	    alt13 = 1;
                    	}
                    	switch (alt13) 
                    	{
                    	    case 1 :
                    	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:340:6: SLASH entityStep ( SLASH path )?
                    	        {
                    	        	// An association followed by '/' must name an entity next.
                    	        	Match(input,SLASH,FOLLOW_SLASH_in_path582); 
                    	        	// The state is built before entityStep runs, so
                    	        	// CurrentContextEntity is still the entity that owns the
                    	        	// association. The association is looked up from that entity
                    	        	// for the state that completes entity names.
                    	        	if ( autoCompletionEnabled ) 
                    	        	    autoCompletion.Push(new AssociationMemberState(CurrentContextEntity, last.FindAssociation(context, CurrentContextEntity), context.WithEntity(CurrentContextEntity))); 
                    	        	PushFollow(FOLLOW_entityStep_in_path592);
                    	        	entity = entityStep();
                    	        	state._fsp--;

                    	        	// The entity step hangs off the association step.
                    	        	last.EntityStep = (entity != null ? entity.result : default(EntityStep));
                    	        	if ( autoCompletionEnabled ) {
                    	        	    // Popped once the cursor is past the entity step,
                    	        	    // including any predicates that step took.
                    	        	    if (this.IsAfter((entity != null ? ((IToken)entity.Stop) : default(IToken)))) 
                    	        	        autoCompletion.Pop();
                    	        	}
                    	        	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:350:6: ( SLASH path )?
                    	        	int alt12 = 2;
                    	        	int LA12_0 = input.LA(1);
                    	        	
                    	        	if ( (LA12_0 == SLASH) )
                    	        	{
                    	        	    alt12 = 1;
                    	        	}
                    	        	switch (alt12) 
                    	        	{
                    	        	    case 1 :
                    	        	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:350:8: SLASH path
                    	        	        {
                    	        	        	// After the entity, a further '/' continues with a
                    	        	        	// nested path relative to that entity.
                    	        	        	Match(input,SLASH,FOLLOW_SLASH_in_path608); 
                    	        	        	// By this point entityStep has pushed the resolved
                    	        	        	// entity, so this state offers that entity's
                    	        	        	// members.
                    	        	        	if ( autoCompletionEnabled ) 
                    	        	        	    autoCompletion.Push(new EntityMemberState(context.WithEntity(CurrentContextEntity), false));
                    	        	        	PushFollow(FOLLOW_path_in_path624);
                    	        	        	qualifiedPath = path();
                    	        	        	state._fsp--;

                    	        	        	// The nested path becomes the entity step's Step.
                    	        	        	// The chain thus runs association, then entity, then
                    	        	        	// another attribute or association step, for example
                    	        	        	// QUALIFIED_NAME '/' QUALIFIED_NAME '/' IDENTIFIER.
                    	        	        	last.EntityStep.Step = (qualifiedPath != null ? qualifiedPath.result : default(XPathStep));
                    	        	        	if ( autoCompletionEnabled ) {
                    	        	        	    if (this.IsAfter((qualifiedPath != null ? ((IToken)qualifiedPath.Stop) : default(IToken)))) 
                    	        	        	        autoCompletion.Pop();					// If the last path is entered wholly, pop the entitymemberstate
                    	        	        	}
                    	        	        
                    	        	        }
                    	        	        break;
                    	        	
                    	        	}

                    	        	// Balances the push in entityStep, which in this parser is
                    	        	// called only from this branch, so the entity stack returns to
                    	        	// its earlier depth when the segment ends. If a nested rule
                    	        	// throws, this pop is skipped and the deepest entity stays
                    	        	// current.
                    	        	if ( autoCompletionEnabled )
                    	        	    contextEntities.Pop();
                    	        
                    	        }
                    	        break;
                    	
                    	}

                    	// The result is the association step, whether or not an entity step was
                    	// attached to it.
                    	retval.result = last;

                    }
                    break;

            }
            retval.Stop = (IToken)input.LT(-1);

            		// The range spans the whole chain from this step's first token, so an outer
            		// path's range encloses every nested step.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "path"


    public class attributeStep_return : ParserRuleReturnScope {
        /// <summary>
        /// Attribute step built from one identifier token.
        /// </summary>
        public AttributeStep result;
    };


    // $ANTLR start "attributeStep"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:365:1: attributeStep returns [AttributeStep result] : IDENTIFIER ;
    public XPathConstraintParser.attributeStep_return attributeStep() // throws RecognitionException [1]
    {   
        XPathConstraintParser.attributeStep_return retval = new XPathConstraintParser.attributeStep_return();
        retval.Start = (IToken)input.LT(1);

        IToken IDENTIFIER18 = null;

        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:367:2: ( IDENTIFIER )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:367:4: IDENTIFIER
            {
            	// A single identifier token, passed whole to AttributeStep.
            	IDENTIFIER18=(IToken)Match(input,IDENTIFIER,FOLLOW_IDENTIFIER_in_attributeStep670); 
            	retval.result = new AttributeStep(IDENTIFIER18);

            }

            retval.Stop = (IToken)input.LT(-1);

            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "attributeStep"


    public class associationStep_return : ParserRuleReturnScope {
        /// <summary>
        /// Association step with an optional predicate.
        /// </summary>
        public AssociationStep result;
    };


    // $ANTLR start "associationStep"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:370:1: associationStep returns [AssociationStep result] : QUALIFIED_NAME (predicate )? ;
    public XPathConstraintParser.associationStep_return associationStep() // throws RecognitionException [1]
    {   
        XPathConstraintParser.associationStep_return retval = new XPathConstraintParser.associationStep_return();
        retval.Start = (IToken)input.LT(1);

        IToken QUALIFIED_NAME19 = null;
        XPathConstraintParser.predicate_return predicate20 = default(XPathConstraintParser.predicate_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:372:2: ( QUALIFIED_NAME (predicate )? )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:372:4: QUALIFIED_NAME (predicate )?
            {
            	QUALIFIED_NAME19=(IToken)Match(input,QUALIFIED_NAME,FOLLOW_QUALIFIED_NAME_in_associationStep692); 
            	// At most one predicate can follow an association name, unlike entityStep, which
            	// takes any number.
            	retval.result = new AssociationStep(QUALIFIED_NAME19);
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:373:4: (predicate )?
            	int alt15 = 2;
            	int LA15_0 = input.LA(1);
            	
            	// A '[' right after the name filters the association. The predicate sees
            	// CurrentContextEntity as it is before any entity step of this segment is pushed.
            	if ( (LA15_0 == BRACKET_OPEN) )
            	{
            	    alt15 = 1;
            	}
            	switch (alt15) 
            	{
            	    case 1 :
            	        // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:373:6: predicate
            	        {
            	        	PushFollow(FOLLOW_predicate_in_associationStep700);
            	        	predicate20 = predicate();
            	        	state._fsp--;

            	        	retval.result.Predicate = (predicate20 != null ? predicate20.result : default(XPathPredicate));

            	        }
            	        break;
            	
            	}


            }

            retval.Stop = (IToken)input.LT(-1);

            		// The range includes the predicate when there is one.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "associationStep"


    public class entityStep_return : ParserRuleReturnScope {
        /// <summary>
        /// Entity step with its predicates in source order.
        /// </summary>
        public EntityStep result;
    };


    // $ANTLR start "entityStep"
    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:376:1: entityStep returns [EntityStep result] : QUALIFIED_NAME (predicate )* ;
    public XPathConstraintParser.entityStep_return entityStep() // throws RecognitionException [1]
    {   
        XPathConstraintParser.entityStep_return retval = new XPathConstraintParser.entityStep_return();
        retval.Start = (IToken)input.LT(1);

        IToken QUALIFIED_NAME21 = null;
        XPathConstraintParser.predicate_return predicate22 = default(XPathConstraintParser.predicate_return);


        try 
    	{
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:378:2: ( QUALIFIED_NAME (predicate )* )
            // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:378:4: QUALIFIED_NAME (predicate )*
            {
            	QUALIFIED_NAME21=(IToken)Match(input,QUALIFIED_NAME,FOLLOW_QUALIFIED_NAME_in_entityStep725); 
            	// EntityId read below comes from this node built from the qualified name.
            	retval.result = new EntityStep(QUALIFIED_NAME21);
            	// Resolves the named entity through IdentifierUtil and pushes it before the
            	// predicates are parsed. Those predicates and any later steps then see it as
            	// CurrentContextEntity; the matching pop is in path.
            	if ( autoCompletionEnabled )
            	    contextEntities.Push(IdentifierUtil.Resolve<Zenranix.Modeler.DomainModels.IEntity>(retval.result.EntityId, context));
            	// ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:380:4: (predicate )*
            	do 
            	{
            	    int alt16 = 2;
            	    int LA16_0 = input.LA(1);
            	    
            	    // Any number of consecutive predicates may follow, and each is appended in
            	    // order.
            	    if ( (LA16_0 == BRACKET_OPEN) )
            	    {
            	        alt16 = 1;
            	    }
            	
            	
            	    switch (alt16) 
            		{
            			case 1 :
            			    // ./Zenranix.Modeler.Core/XPathConstraints/Parser/XPathConstraint.g:380:6: predicate
            			    {
            			    	PushFollow(FOLLOW_predicate_in_entityStep735);
            			    	predicate22 = predicate();
            			    	state._fsp--;

            			    	retval.result.Predicates.Add((predicate22 != null ? predicate22.result : default(XPathPredicate)));
            			    
            			    }
            			    break;
            	
            			default:
            			    goto loop16;
            	    }
            	} while (true);
            	
            	loop16:
            		;	// Stops C# compiler whinging that label 'loop16' has no statements


            }

            retval.Stop = (IToken)input.LT(-1);

            		// The range covers the entity name and all of its predicates.
            		retval.result.Range = new TextRange(((IToken)retval.Start).Line, ((IToken)retval.Start).CharPositionInLine, input.ToString(((IToken)retval.Start), input.LT(-1)).Length);
            	
        }

        	catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input, re);
    	}
            finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "entityStep"

    private void InitializeCyclicDFAs()
    {
    }
 

    /// <summary>
    /// Follow sets passed to Match and PushFollow, one for each position in the rules, each named
    /// after the element and rule it follows. The Antlr runtime reads them as the token types that
    /// may come next.
    /// </summary>
    public static readonly BitSet FOLLOW_predicate_in_xPathConstraint90 = new BitSet(new ulong[]{0x0000000000000010UL});
    public static readonly BitSet FOLLOW_EOF_in_xPathConstraint97 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_BRACKET_OPEN_in_predicate117 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_expr_in_predicate125 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_BRACKET_CLOSE_in_predicate129 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_orExpr_in_expr153 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_andExpr_in_orExpr172 = new BitSet(new ulong[]{0x0000000000000042UL});
    public static readonly BitSet FOLLOW_OR_in_orExpr180 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_andExpr_in_orExpr184 = new BitSet(new ulong[]{0x0000000000000042UL});
    public static readonly BitSet FOLLOW_comparisonExpr_in_andExpr210 = new BitSet(new ulong[]{0x0000000000000082UL});
    public static readonly BitSet FOLLOW_AND_in_andExpr218 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_comparisonExpr_in_andExpr222 = new BitSet(new ulong[]{0x0000000000000082UL});
    public static readonly BitSet FOLLOW_primaryExpr_in_comparisonExpr252 = new BitSet(new ulong[]{0x0000000000000102UL});
    public static readonly BitSet FOLLOW_OPERATOR_in_comparisonExpr263 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_primaryExpr_in_comparisonExpr275 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_literalExpr_in_primaryExpr305 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_variableExpr_in_primaryExpr312 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_functionCall_in_primaryExpr319 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_locationPath_in_primaryExpr326 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_PAREN_OPEN_in_primaryExpr335 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_expr_in_primaryExpr337 = new BitSet(new ulong[]{0x0000000000040000UL});
    public static readonly BitSet FOLLOW_PAREN_CLOSE_in_primaryExpr339 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_INT_in_literalExpr361 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_FLOAT_in_literalExpr368 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_STRING_in_literalExpr375 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_NULL_in_literalExpr382 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VARIABLE_in_variableExpr404 = new BitSet(new ulong[]{0x0000000000004002UL});
    public static readonly BitSet FOLLOW_SLASH_in_variableExpr415 = new BitSet(new ulong[]{0x0000000000088000UL});
    public static readonly BitSet FOLLOW_attributeStep_in_variableExpr431 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_associationStep_in_variableExpr444 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_IDENTIFIER_in_functionCall480 = new BitSet(new ulong[]{0x0000000000010000UL});
    public static readonly BitSet FOLLOW_PAREN_OPEN_in_functionCall482 = new BitSet(new ulong[]{0x00000000000DBE00UL});
    public static readonly BitSet FOLLOW_expr_in_functionCall495 = new BitSet(new ulong[]{0x0000000000060000UL});
    public static readonly BitSet FOLLOW_COMMA_in_functionCall504 = new BitSet(new ulong[]{0x000000000009BE00UL});
    public static readonly BitSet FOLLOW_expr_in_functionCall508 = new BitSet(new ulong[]{0x0000000000060000UL});
    public static readonly BitSet FOLLOW_PAREN_CLOSE_in_functionCall522 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_path_in_locationPath542 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_attributeStep_in_path564 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_associationStep_in_path571 = new BitSet(new ulong[]{0x0000000000004002UL});
    public static readonly BitSet FOLLOW_SLASH_in_path582 = new BitSet(new ulong[]{0x0000000000080000UL});
    public static readonly BitSet FOLLOW_entityStep_in_path592 = new BitSet(new ulong[]{0x0000000000004002UL});
    public static readonly BitSet FOLLOW_SLASH_in_path608 = new BitSet(new ulong[]{0x0000000000088000UL});
    public static readonly BitSet FOLLOW_path_in_path624 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_IDENTIFIER_in_attributeStep670 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_QUALIFIED_NAME_in_associationStep692 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_predicate_in_associationStep700 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_QUALIFIED_NAME_in_entityStep725 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_predicate_in_entityStep735 = new BitSet(new ulong[]{0x0000000000000012UL});
}
}
