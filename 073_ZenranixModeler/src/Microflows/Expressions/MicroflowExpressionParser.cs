/*
 * Parses a microflow expression from an Antlr token stream by recursive descent and builds a tree
 * of Expr nodes, each stamped with the TextRange of source it covers. microflowExpression is the
 * entry point. It calls expr, which descends through the if, or, and, equality, relational,
 * additive, multiplicative and unary levels to primaryExpr, so each lower level binds tighter, and
 * every binary operator becomes a two-argument FunctionCallExpr named by its operator text. Member
 * paths after a variable are parsed by variableExpr, member, attribute, association and entity,
 * which link each step to its parent through ParentContext. When EnableAutoCompletion has been
 * called, the path rules push scope objects onto a shared stack and pop them once a step is
 * complete or the SetText cursor lies past it, so GetAutoCompletionScope afterwards reads the
 * scope around the cursor; syntax errors leave through ReportError as exceptions.
 */
using System;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using Stack 		= System.Collections.Stack;
using ParserRuleReturnScope = Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.IToken>;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


namespace  Zenranix.Modeler.Microflows.Expressions 
{
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

public class MicroflowExpressionParser : Parser
{
    /// <summary>
    /// Display names indexed by token type, returned through TokenNames so the runtime can name
    /// tokens in messages. Slots 0 to 3 are reserved runtime entries, named entries are keyword or
    /// lexer tokens, and quoted entries are literal operator and punctuation tokens whose numbers
    /// the rules below test directly.
    /// </summary>
    public static readonly string[] tokenNames = new string[] {
		"<invalid>", "<EOR>", "<DOWN>", "<UP>", "IF", "THEN", "ELSE", "OR", "AND", "DIV", "MOD", "TRUE", "FALSE", "EMPTY", "INT", "FLOAT", "STRING", "ENUMERATION_VALUE", "CONSTANT", "RUNTIME_TOKEN", "IDENTIFIER", "VARIABLE", "QUALIFIED_NAME", "DIGIT", "INCOMPLETE_STRING", "LETTER_OR_UNDERSCORE", "LETTER_OR_DIGIT_OR_UNDERSCORE", "INCOMPLETE_QUALIFIED_NAME", "INCOMPLETE_ENUMERATION_VALUE", "INCOMPLETE_VARIABLE", "INCOMPLETE_CONSTANT", "INCOMPLETE_RUNTIME_TOKEN", "WHITESPACE", "WILDCARD", "'='", "'!='", "'<'", "'>'", "'<='", "'>='", "'+'", "'-'", "'*'", "':'", "'('", "')'", "','", "'/'"
    };
    #region Fields
    /// <summary>
    /// Token type codes. Each value is the index of its name in tokenNames, e.g. IF = 4 and ELSE =
    /// 6; the T__ codes have no symbolic name, so their meaning is read from the same array, e.g.
    /// tokenNames[41] is "'-'" and tokenNames[44] is "'('", which is why the rules compare against
    /// 41 and 44.
    /// </summary>
    public const int INCOMPLETE_RUNTIME_TOKEN = 31;
    public const int WHITESPACE = 32;
    public const int INCOMPLETE_QUALIFIED_NAME = 27;
    public const int ELSE = 6;
    public const int IF = 4;
    public const int TRUE = 11;
    public const int AND = 8;
    public const int THEN = 5;
    public const int LETTER_OR_DIGIT_OR_UNDERSCORE = 26;
    public const int INCOMPLETE_VARIABLE = 29;
    public const int FLOAT = 15;
    public const int INCOMPLETE_STRING = 24;
    public const int INT = 14;
    public const int T__37 = 37;
    public const int T__38 = 38;
    public const int T__39 = 39;
    public const int VARIABLE = 21;
    public const int T__34 = 34;
    public const int T__35 = 35;
    public const int T__36 = 36;
    public const int IDENTIFIER = 20;
    public const int LETTER_OR_UNDERSCORE = 25;
    /// <summary>
    /// EOF is -1 and has no slot in tokenNames; microflowExpression matches it to demand that all
    /// input is consumed, and member accepts it as a token that may follow an association.
    /// </summary>
    public const int EOF = -1;
    public const int EMPTY = 13;
    public const int WILDCARD = 33;
    public const int OR = 7;
    public const int MOD = 10;
    public const int CONSTANT = 18;
    public const int QUALIFIED_NAME = 22;
    public const int DIGIT = 23;
    public const int DIV = 9;
    public const int ENUMERATION_VALUE = 17;
    public const int INCOMPLETE_ENUMERATION_VALUE = 28;
    public const int T__44 = 44;
    public const int T__45 = 45;
    public const int STRING = 16;
    public const int T__46 = 46;
    public const int FALSE = 12;
    public const int RUNTIME_TOKEN = 19;
    public const int INCOMPLETE_CONSTANT = 30;
    public const int T__47 = 47;
    public const int T__40 = 40;
    public const int T__41 = 41;
    public const int T__42 = 42;
    public const int T__43 = 43;
    #endregion

    /// <summary>
    /// Convenience constructor that gives the parser a fresh RecognizerSharedState, the object
    /// holding the follow-set pointer _fsp and the errorRecovery flag that the rules adjust.
    /// </summary>
    public MicroflowExpressionParser(ITokenStream input)
    	: this(input, new RecognizerSharedState()) {
    }
    
    /// <summary>
    /// Auto-completion scopes with the innermost on top. microflowExpression, variableExpr and
    /// entity push onto it only while autoCompletionEnabled is true; nothing in this class clears
    /// it, so a second parse on the same instance adds on top of what the first one left.
    /// </summary>
    private Stack<AutoCompleteScope> autoCompletion = new Stack<AutoCompleteScope>();
    /// <summary>
    /// Main constructor; the base Parser keeps the stream and state that every rule reads through
    /// the input and state members.
    /// </summary>
    public MicroflowExpressionParser(ITokenStream input, RecognizerSharedState state): base(input, state) {
        // InitializeCyclicDFAs has an empty body; every decision in this parser is made with one
        // or two tokens of fixed lookahead.
        InitializeCyclicDFAs();
    }

    public override string[] TokenNames
    {
    	// Hands the runtime the shared static array, so any change to it affects every parser
    	// instance.
    	get { return MicroflowExpressionParser.tokenNames; }
    }

    public override string GrammarFileName
    {
    	// A fixed path string reported to the runtime; nothing here reads that file.
    	get { return "./Zenranix.Modeler.Core/Microflows/Expressions/Parser/MicroflowExpression.g"; }
    }

    /// <summary>
    /// Stores the expression text and the cursor offset that IsAfter compares token ends against.
    /// Call it before microflowExpression; if it is never called, text stays null, IsAfter answers
    /// true for every step, and each member scope is popped as soon as its step is parsed.
    /// </summary>
    internal void SetText(string text, int cursor) {
        this.text = text;
        this.cursor = cursor;
    }

    /// <summary>
    /// Source text of the whole expression, used only to turn token line and column positions into
    /// offsets.
    /// </summary>
    private string text;
    /// <summary>
    /// Offset of the editing cursor within text.
    /// </summary>
    private int cursor;
    /// <summary>
    /// Set at the start of microflowExpression and handed to every scope created later in the same
    /// parse.
    /// </summary>
    private IMicroflowExpressionContext context;
    /// <summary>
    /// False by default; while it stays false no scope is pushed, and the stack stays empty.
    /// </summary>
    private bool autoCompletionEnabled;

    /// <summary>
    /// Must be called before microflowExpression for any scope to be recorded.
    /// </summary>
    internal void EnableAutoCompletion() {
        autoCompletionEnabled = true;
    }

    /// <summary>
    /// Returns the top scope without removing it. Stack&lt;T&gt;.Peek throws
    /// InvalidOperationException on an empty stack, which is the state when auto-completion was
    /// never enabled before parsing.
    /// </summary>
    internal AutoCompleteScope GetAutoCompletionScope() {
        return autoCompletion.Peek();
    }

    /// <summary>
    /// Replaces the library's report-and-continue behaviour. Every rule's catch block passes its
    /// RecognitionException here, and throwing makes the first syntax error end the whole parse by
    /// exception instead of yielding a partly built tree.
    /// </summary>
    public override void ReportError(RecognitionException e) {
        throw new WrappedRecognitionException(e);
    }

    /// <summary>
    /// Tells whether the cursor lies strictly beyond the end of the given token. A missing text,
    /// token or token text counts as after, so callers then pop their scope.
    /// </summary>
    private bool IsAfter(IToken token) {
      if((text == null) || (token == null) || (token.Text == null)){
        return true;
      }
      // The end position is the token's line and its column plus its text length;
      // TextRange.ToCursor turns that into an offset in text. Example: a 4-character token at
      // column 10 ends at column 14; if that maps to offset 14, a cursor of 14 gives false and the
      // scope is kept, while 15 gives true.
      int expressionEndCursor = new TextRange(token.Line, token.CharPositionInLine + token.Text.Length, 0).ToCursor(text);
      return cursor > expressionEndCursor;
    }


    // $ANTLR start "microflowExpression"
    // Parser/MicroflowExpression.g:81:1: public microflowExpression[IMicroflowExpressionContext context] returns [MicroflowExpression result] : expr EOF ;
    public MicroflowExpression microflowExpression(IMicroflowExpressionContext context) 
    	{
        // Entry point of the parse; the returned MicroflowExpression wraps the root Expr. For
        // auto-completion, EnableAutoCompletion and SetText must come first.
        MicroflowExpression result = null;

    	MicroflowExpressionParser.expr_return  expr1 = default(MicroflowExpressionParser.expr_return);

        // Stored before any sub-rule runs so that scopes pushed in nested rules share this
        // context.
        this.context = context;

        // The base scope sits at the bottom of the stack and is never popped here, so it is what
        // GetAutoCompletionScope returns when the cursor is not inside a member path.
        if (autoCompletionEnabled) {
          autoCompletion.Push(new BaseScope(context));
        }

        try 
    	{
            // Parser/MicroflowExpression.g:81:133: ( expr EOF )
            // Parser/MicroflowExpression.g:82:3: expr EOF
            {
            	// PushFollow records a follow set for the runtime's error handling and the
            	// state._fsp-- after the call discards it again; each sub-rule call below uses
            	// this pair, and the two must stay balanced.
            	PushFollow(FOLLOW_expr_in_microflowExpression93);
            	expr1 = expr();
            	state._fsp--;


            	// Requiring EOF turns leftover input into an error: for a = b = c the tree stops
            	// after a = b, and the second '=' fails this match instead of being ignored.
            	Match(input,EOF,FOLLOW_EOF_in_microflowExpression95); 
            	result = new MicroflowExpression(expr1 != null ? expr1.result : default(Expr));

            }

        }
        catch (RecognitionException re) 
    	{
            // ReportError throws, so on a syntax error this method leaves by exception rather than
            // returning null.
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return result;
    }
    // $ANTLR end "microflowExpression"

    public class expr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "expr"
    // Parser/MicroflowExpression.g:85:1: expr returns [Expr result] : ( ifExpr | orExpr );
    public MicroflowExpressionParser.expr_return expr() // throws RecognitionException [1]
    {   
        // Each rule returns a scope object carrying its Start and Stop tokens plus the built node
        // in result.
        MicroflowExpressionParser.expr_return retval = new MicroflowExpressionParser.expr_return();
        // Start is the first token of this rule; together with LT(-1) after parsing it bounds the
        // text used for the node's Range.
        retval.Start = input.LT(1);

        MicroflowExpressionParser.ifExpr_return ifExpr2 = default(MicroflowExpressionParser.ifExpr_return);

        MicroflowExpressionParser.orExpr_return orExpr3 = default(MicroflowExpressionParser.orExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:86:3: ( ifExpr | orExpr )
            int alt2 = 2;
            // One token of lookahead picks the branch: IF starts an if-expression; a literal,
            // enumeration value, constant, runtime token, identifier, variable, '-' (41) or '('
            // (44) starts an or-expression; anything else, including EOF on empty input, raises
            // NoViableAltException.
            int LA2_0 = input.LA(1);

            if ( (LA2_0 == IF) )
            {
                alt2 = 1;
            }
            else if ( ((LA2_0 >= TRUE && LA2_0 <= VARIABLE) || LA2_0 == 41 || LA2_0 == 44) )
            {
                alt2 = 2;
            }
            else 
            {
                NoViableAltException nvae_d2s0 =
                    new NoViableAltException("", 1, 0, input);

                throw nvae_d2s0;
            }
            switch (alt2) 
            {
                case 1 :
                    // Parser/MicroflowExpression.g:87:5: ifExpr
                    {
                    	PushFollow(FOLLOW_ifExpr_in_expr123);
                    	ifExpr2 = ifExpr();
                    	state._fsp--;

                    	// Neither branch adds a node of its own; expr passes on the child's node
                    	// unchanged.
                    	retval.result = ifExpr2 != null ? ifExpr2.result : default(Expr);

                    }
                    break;
                case 2 :
                    // Parser/MicroflowExpression.g:88:5: orExpr
                    {
                    	PushFollow(FOLLOW_orExpr_in_expr133);
                    	orExpr3 = orExpr();
                    	state._fsp--;

                    	retval.result = orExpr3 != null ? orExpr3.result : default(Expr);

                    }
                    break;

            }
            retval.Stop = input.LT(-1);
            // Overwrites the Range of the node the child returned, since it is the same object;
            // the span is the same here, but rules further out may widen it again, and the
            // outermost assignment wins.
            retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "expr"

    public class ifExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "ifExpr"
    // Parser/MicroflowExpression.g:91:1: ifExpr returns [Expr result] : IF c= orExpr THEN t= expr ELSE e= expr ;
    public MicroflowExpressionParser.ifExpr_return ifExpr() // throws RecognitionException [1]
    {   
        // Parses IF condition THEN value ELSE value. The condition is an orExpr, so an IF inside a
        // condition needs parentheses, while both branches are full expressions and may themselves
        // be IF expressions.
        MicroflowExpressionParser.ifExpr_return retval = new MicroflowExpressionParser.ifExpr_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.orExpr_return c = default(MicroflowExpressionParser.orExpr_return);

        MicroflowExpressionParser.expr_return t = default(MicroflowExpressionParser.expr_return);

        MicroflowExpressionParser.expr_return e = default(MicroflowExpressionParser.expr_return);

        try 
    	{
            // Parser/MicroflowExpression.g:92:3: ( IF c= orExpr THEN t= expr ELSE e= expr )
            // Parser/MicroflowExpression.g:93:5: IF c= orExpr THEN t= expr ELSE e= expr
            {
            	// IF is matched here even though expr already checked it, because Match is what
            	// consumes the token.
            	Match(input,IF,FOLLOW_IF_in_ifExpr161); 
            	PushFollow(FOLLOW_orExpr_in_ifExpr167);
            	c = orExpr();
            	state._fsp--;


            	Match(input,THEN,FOLLOW_THEN_in_ifExpr169); 
            	PushFollow(FOLLOW_expr_in_ifExpr175);
            	t = expr();
            	state._fsp--;


            	Match(input,ELSE,FOLLOW_ELSE_in_ifExpr177); 
            	PushFollow(FOLLOW_expr_in_ifExpr183);
            	e = expr();
            	state._fsp--;

            	// Builds one IfExpr from the three parts. Because the else branch is a full
            	// expression, it absorbs everything after ELSE: if c then 1 else 2 + 3 takes 2 + 3
            	// as the else value, not (if … else 2) + 3.
            	retval.result = new IfExpr(c != null ? c.result : default(Expr), t != null ? t.result : default(Expr), e != null ? e.result : default(Expr));
            	retval.Stop = input.LT(-1);
            	// The Range runs from the IF token to the last token of the else branch.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "ifExpr"

    public class orExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "orExpr"
    // Parser/MicroflowExpression.g:97:1: orExpr returns [Expr result] : e1= andExpr ( OR e2= andExpr )* ;
    public MicroflowExpressionParser.orExpr_return orExpr() // throws RecognitionException [1]
    {   
        // Left-associative chain of OR. Each OR wraps the tree built so far as the first argument
        // of a new "or" call, so a or b or c becomes or(or(a, b), c).
        MicroflowExpressionParser.orExpr_return retval = new MicroflowExpressionParser.orExpr_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.andExpr_return e1 = default(MicroflowExpressionParser.andExpr_return);

        MicroflowExpressionParser.andExpr_return e2 = default(MicroflowExpressionParser.andExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:98:3: (e1= andExpr ( OR e2= andExpr )* )
            // Parser/MicroflowExpression.g:99:5: e1= andExpr ( OR e2= andExpr )*
            {
            	PushFollow(FOLLOW_andExpr_in_orExpr218);
            	e1 = andExpr();
            	state._fsp--;

            	// With no OR present the andExpr node is passed through, and no Range is set at
            	// the end of this rule, so it keeps the one andExpr gave it.
            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:100:5: ( OR e2= andExpr )*
            	do 
            	{
            	    int alt3 = 2;
            	    int LA3_0 = input.LA(1);

            	    // The loop continues only while the next token is OR; any other token ends the
            	    // chain without error and is left for the caller to match.
            	    if ( (LA3_0 == OR) )
            	    {
            	        alt3 = 1;
            	    }


            	    switch (alt3) 
            		{
            			case 1 :
            			    // Parser/MicroflowExpression.g:101:7: OR e2= andExpr
            			    {
            			    	Match(input,OR,FOLLOW_OR_in_orExpr232); 
            			    	PushFollow(FOLLOW_andExpr_in_orExpr238);
            			    	e2 = andExpr();
            			    	state._fsp--;

            			    	retval.result = new FunctionCallExpr("or", new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});
            			    	// Each new node's range runs from the first operand to the last
            			    	// token so far, so in a or b or c the inner node covers a or b and
            			    	// the outer one all three.
            			    	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            			    }
            			    break;

            			default:
            			    // This jump is the only way out of the otherwise endless do-while.
            			    goto loop3;
            	    }
            	} while (true);

            	loop3:
            		;	// Stops C# compiler whining that label 'loop3' has no statements

            	retval.Stop = input.LT(-1);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "orExpr"

    public class andExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "andExpr"
    // Parser/MicroflowExpression.g:107:1: andExpr returns [Expr result] : e1= equalityExpr ( AND e2= equalityExpr )* ;
    public MicroflowExpressionParser.andExpr_return andExpr() // throws RecognitionException [1]
    {   
        // Same shape as orExpr one level tighter: AND binds before OR, so a or b and c becomes
        // or(a, and(b, c)).
        MicroflowExpressionParser.andExpr_return retval = new MicroflowExpressionParser.andExpr_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.equalityExpr_return e1 = default(MicroflowExpressionParser.equalityExpr_return);

        MicroflowExpressionParser.equalityExpr_return e2 = default(MicroflowExpressionParser.equalityExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:108:3: (e1= equalityExpr ( AND e2= equalityExpr )* )
            // Parser/MicroflowExpression.g:109:5: e1= equalityExpr ( AND e2= equalityExpr )*
            {
            	PushFollow(FOLLOW_equalityExpr_in_andExpr280);
            	e1 = equalityExpr();
            	state._fsp--;

            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:110:5: ( AND e2= equalityExpr )*
            	do 
            	{
            	    int alt4 = 2;
            	    int LA4_0 = input.LA(1);

            	    // Only AND continues the chain; OR and other tokens fall back to orExpr or
            	    // further out.
            	    if ( (LA4_0 == AND) )
            	    {
            	        alt4 = 1;
            	    }


            	    switch (alt4) 
            		{
            			case 1 :
            			    // Parser/MicroflowExpression.g:111:7: AND e2= equalityExpr
            			    {
            			    	Match(input,AND,FOLLOW_AND_in_andExpr294); 
            			    	PushFollow(FOLLOW_equalityExpr_in_andExpr300);
            			    	e2 = equalityExpr();
            			    	state._fsp--;

            			    	// Left-associative: a and b and c becomes and(and(a, b), c), with
            			    	// each node's range starting at a.
            			    	retval.result = new FunctionCallExpr("and", new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});
            			    	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            			    }
            			    break;

            			default:
            			    goto loop4;
            	    }
            	} while (true);

            	loop4:
            		;	// Stops C# compiler whining that label 'loop4' has no statements

            	retval.Stop = input.LT(-1);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "andExpr"

    public class equalityExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "equalityExpr"
    // Parser/MicroflowExpression.g:117:1: equalityExpr returns [Expr result] : e1= relationalExpr ( (op= '=' | op= '!=' ) e2= relationalExpr )? ;
    public MicroflowExpressionParser.equalityExpr_return equalityExpr() // throws RecognitionException [1]
    {   
        // Allows at most one '=' or '!=' because the optional group is not looped; the operator's
        // own text becomes the function name.
        MicroflowExpressionParser.equalityExpr_return retval = new MicroflowExpressionParser.equalityExpr_return();
        retval.Start = input.LT(1);

        IToken op = null;
        MicroflowExpressionParser.relationalExpr_return e1 = default(MicroflowExpressionParser.relationalExpr_return);

        MicroflowExpressionParser.relationalExpr_return e2 = default(MicroflowExpressionParser.relationalExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:118:3: (e1= relationalExpr ( (op= '=' | op= '!=' ) e2= relationalExpr )? )
            // Parser/MicroflowExpression.g:119:5: e1= relationalExpr ( (op= '=' | op= '!=' ) e2= relationalExpr )?
            {
            	PushFollow(FOLLOW_relationalExpr_in_equalityExpr347);
            	e1 = relationalExpr();
            	state._fsp--;

            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:120:5: ( (op= '=' | op= '!=' ) e2= relationalExpr )?
            	int alt5 = 2;
            	int LA5_0 = input.LA(1);

            	// 34 and 35 are '=' and '!=' in tokenNames; the range test admits exactly those
            	// two.
            	if ( ((LA5_0 >= 34 && LA5_0 <= 35)) )
            	{
            	    alt5 = 1;
            	}
            	switch (alt5) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:121:7: (op= '=' | op= '!=' ) e2= relationalExpr
            	        {
            	        	op = input.LT(1);
            	        	// The set is checked again after the lookahead decision; on success
            	        	// the token is consumed and errorRecovery cleared, otherwise
            	        	// MismatchedSetException is thrown and ends the parse through
            	        	// ReportError.
            	        	if ( (input.LA(1) >= 34 && input.LA(1) <= 35) ) 
            	        	{
            	        	    input.Consume();
            	        	    state.errorRecovery = false;
            	        	}
            	        	else 
            	        	{
            	        	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	        	    throw mse;
            	        	}

            	        	PushFollow(FOLLOW_relationalExpr_in_equalityExpr379);
            	        	e2 = relationalExpr();
            	        	state._fsp--;

            	        	// E.g. x != 3 becomes FunctionCallExpr("!=", [x, 3]) with x as the
            	        	// first argument.
            	        	retval.result = new FunctionCallExpr(op.Text, new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});

            	        }
            	        break;

            	}

            	retval.Stop = input.LT(-1);
            	// The Range is set whether or not an operator followed; without one it lands on
            	// the node relationalExpr returned.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "equalityExpr"

    public class relationalExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "relationalExpr"
    // Parser/MicroflowExpression.g:130:1: relationalExpr returns [Expr result] : e1= additiveExpr ( (op= '<' | op= '>' | op= '<=' | op= '>=' ) e2= additiveExpr )? ;
    public MicroflowExpressionParser.relationalExpr_return relationalExpr() // throws RecognitionException [1]
    {   
        // Allows at most one comparison; 36 to 39 are '<', '>', '<=' and '>='. Comparison binds
        // tighter than equality, so a < b = c compares the result of a < b with c.
        MicroflowExpressionParser.relationalExpr_return retval = new MicroflowExpressionParser.relationalExpr_return();
        retval.Start = input.LT(1);

        IToken op = null;
        MicroflowExpressionParser.additiveExpr_return e1 = default(MicroflowExpressionParser.additiveExpr_return);

        MicroflowExpressionParser.additiveExpr_return e2 = default(MicroflowExpressionParser.additiveExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:131:3: (e1= additiveExpr ( (op= '<' | op= '>' | op= '<=' | op= '>=' ) e2= additiveExpr )? )
            // Parser/MicroflowExpression.g:132:5: e1= additiveExpr ( (op= '<' | op= '>' | op= '<=' | op= '>=' ) e2= additiveExpr )?
            {
            	PushFollow(FOLLOW_additiveExpr_in_relationalExpr414);
            	e1 = additiveExpr();
            	state._fsp--;

            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:133:5: ( (op= '<' | op= '>' | op= '<=' | op= '>=' ) e2= additiveExpr )?
            	int alt6 = 2;
            	int LA6_0 = input.LA(1);

            	// A second comparison, as in a < b < c, is not consumed here and later fails at
            	// the enclosing rule's expected token.
            	if ( ((LA6_0 >= 36 && LA6_0 <= 39)) )
            	{
            	    alt6 = 1;
            	}
            	switch (alt6) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:134:7: (op= '<' | op= '>' | op= '<=' | op= '>=' ) e2= additiveExpr
            	        {
            	        	op = input.LT(1);
            	        	if ( (input.LA(1) >= 36 && input.LA(1) <= 39) ) 
            	        	{
            	        	    input.Consume();
            	        	    state.errorRecovery = false;
            	        	}
            	        	else 
            	        	{
            	        	    MismatchedSetException mse = new MismatchedSetException(null,input);
            	        	    throw mse;
            	        	}

            	        	PushFollow(FOLLOW_additiveExpr_in_relationalExpr454);
            	        	e2 = additiveExpr();
            	        	state._fsp--;

            	        	// Like equality, the comparison's token text names the call, e.g. a >=
            	        	// 1 becomes FunctionCallExpr(">=", [a, 1]).
            	        	retval.result = new FunctionCallExpr(op.Text, new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});

            	        }
            	        break;

            	}

            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "relationalExpr"

    public class additiveExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "additiveExpr"
    // Parser/MicroflowExpression.g:143:1: additiveExpr returns [Expr result] : e1= multiplicativeExpr ( (op= '+' | op= '-' ) e2= multiplicativeExpr )* ;
    public MicroflowExpressionParser.additiveExpr_return additiveExpr() // throws RecognitionException [1]
    {   
        // Left-associative '+' and '-'; 40 and 41 are those tokens. For 1 - 2 - 3 the loop builds
        // -(-(1, 2), 3), i.e. (1 - 2) - 3, and 1 + 2 * 3 becomes +(1, *(2, 3)) because the product
        // is parsed first.
        MicroflowExpressionParser.additiveExpr_return retval = new MicroflowExpressionParser.additiveExpr_return();
        retval.Start = input.LT(1);

        IToken op = null;
        MicroflowExpressionParser.multiplicativeExpr_return e1 = default(MicroflowExpressionParser.multiplicativeExpr_return);

        MicroflowExpressionParser.multiplicativeExpr_return e2 = default(MicroflowExpressionParser.multiplicativeExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:144:3: (e1= multiplicativeExpr ( (op= '+' | op= '-' ) e2= multiplicativeExpr )* )
            // Parser/MicroflowExpression.g:145:5: e1= multiplicativeExpr ( (op= '+' | op= '-' ) e2= multiplicativeExpr )*
            {
            	PushFollow(FOLLOW_multiplicativeExpr_in_additiveExpr489);
            	e1 = multiplicativeExpr();
            	state._fsp--;

            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:146:5: ( (op= '+' | op= '-' ) e2= multiplicativeExpr )*
            	do 
            	{
            	    int alt7 = 2;
            	    int LA7_0 = input.LA(1);

            	    // The loop runs while the next token is 40 or 41; a '-' here is read as
            	    // subtraction, so a unary minus only appears at the start of an operand.
            	    if ( ((LA7_0 >= 40 && LA7_0 <= 41)) )
            	    {
            	        alt7 = 1;
            	    }


            	    switch (alt7) 
            		{
            			case 1 :
            			    // Parser/MicroflowExpression.g:147:7: (op= '+' | op= '-' ) e2= multiplicativeExpr
            			    {
            			    	op = input.LT(1);
            			    	if ( (input.LA(1) >= 40 && input.LA(1) <= 41) ) 
            			    	{
            			    	    input.Consume();
            			    	    state.errorRecovery = false;
            			    	}
            			    	else 
            			    	{
            			    	    MismatchedSetException mse = new MismatchedSetException(null,input);
            			    	    throw mse;
            			    	}

            			    	PushFollow(FOLLOW_multiplicativeExpr_in_additiveExpr521);
            			    	e2 = multiplicativeExpr();
            			    	state._fsp--;

            			    	// Binary minus yields a two-argument '-' call, which keeps it
            			    	// apart from the one-argument '-' call that unaryExpr builds.
            			    	retval.result = new FunctionCallExpr(op.Text, new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});

            			    }
            			    break;

            			default:
            			    goto loop7;
            	    }
            	} while (true);

            	loop7:
            		;	// Stops C# compiler whining that label 'loop7' has no statements

            	retval.Stop = input.LT(-1);
            	// Set after the loop, so the node returned covers the whole chain from the first
            	// operand.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "additiveExpr"

    public class multiplicativeExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "multiplicativeExpr"
    // Parser/MicroflowExpression.g:155:1: multiplicativeExpr returns [Expr result] : e1= unaryExpr ( (op= DIV | op= MOD | op= '*' | op= '/' ) e2= unaryExpr )* ;
    public MicroflowExpressionParser.multiplicativeExpr_return multiplicativeExpr() // throws RecognitionException [1]
    {   
        // Left-associative multiplication level: it accepts the keyword tokens DIV and MOD (9 and
        // 10) and token types 42 and 43, binding tighter than '+' and '-'.
        MicroflowExpressionParser.multiplicativeExpr_return retval = new MicroflowExpressionParser.multiplicativeExpr_return();
        retval.Start = input.LT(1);

        IToken op = null;
        MicroflowExpressionParser.unaryExpr_return e1 = default(MicroflowExpressionParser.unaryExpr_return);

        MicroflowExpressionParser.unaryExpr_return e2 = default(MicroflowExpressionParser.unaryExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:156:3: (e1= unaryExpr ( (op= DIV | op= MOD | op= '*' | op= '/' ) e2= unaryExpr )* )
            // Parser/MicroflowExpression.g:157:5: e1= unaryExpr ( (op= DIV | op= MOD | op= '*' | op= '/' ) e2= unaryExpr )*
            {
            	PushFollow(FOLLOW_unaryExpr_in_multiplicativeExpr556);
            	e1 = unaryExpr();
            	state._fsp--;

            	retval.result = e1 != null ? e1.result : default(Expr);
            	// Parser/MicroflowExpression.g:158:5: ( (op= DIV | op= MOD | op= '*' | op= '/' ) e2= unaryExpr )*
            	do 
            	{
            	    int alt8 = 2;
            	    int LA8_0 = input.LA(1);

            	    // DIV and MOD are adjacent codes and 42 and 43 are adjacent, so two range
            	    // tests cover all four operators.
            	    if ( ((LA8_0 >= DIV && LA8_0 <= MOD) || (LA8_0 >= 42 && LA8_0 <= 43)) )
            	    {
            	        alt8 = 1;
            	    }


            	    switch (alt8) 
            		{
            			case 1 :
            			    // Parser/MicroflowExpression.g:159:7: (op= DIV | op= MOD | op= '*' | op= '/' ) e2= unaryExpr
            			    {
            			    	op = input.LT(1);
            			    	if ( (input.LA(1) >= DIV && input.LA(1) <= MOD) || (input.LA(1) >= 42 && input.LA(1) <= 43) ) 
            			    	{
            			    	    input.Consume();
            			    	    state.errorRecovery = false;
            			    	}
            			    	else 
            			    	{
            			    	    MismatchedSetException mse = new MismatchedSetException(null,input);
            			    	    throw mse;
            			    	}

            			    	PushFollow(FOLLOW_unaryExpr_in_multiplicativeExpr596);
            			    	e2 = unaryExpr();
            			    	state._fsp--;

            			    	// op.Text is used as the function name as it stands, so DIV and
            			    	// MOD nodes are named by the exact text the lexer matched for
            			    	// those keywords.
            			    	retval.result = new FunctionCallExpr(op.Text, new Expr[] {retval.result, e2 != null ? e2.result : default(Expr)});

            			    }
            			    break;

            			default:
            			    goto loop8;
            	    }
            	} while (true);

            	loop8:
            		;	// Stops C# compiler whining that label 'loop8' has no statements

            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "multiplicativeExpr"

    public class unaryExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "unaryExpr"
    // Parser/MicroflowExpression.g:165:1: unaryExpr returns [Expr result] : ( '-' )? e= primaryExpr ;
    public MicroflowExpressionParser.unaryExpr_return unaryExpr() // throws RecognitionException [1]
    {   
        // Allows one optional leading '-' (41); the group is not looped, so --x fails when
        // primaryExpr meets the second '-'.
        MicroflowExpressionParser.unaryExpr_return retval = new MicroflowExpressionParser.unaryExpr_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.primaryExpr_return e = default(MicroflowExpressionParser.primaryExpr_return);


        	// Records whether the sign was present, so the wrapper can be added after the operand
        	// is parsed.
        	bool isNegative = false;
        try 
    	{
            // Parser/MicroflowExpression.g:167:2: ( ( '-' )? e= primaryExpr )
            // Parser/MicroflowExpression.g:168:5: ( '-' )? e= primaryExpr
            {
            	// Parser/MicroflowExpression.g:168:5: ( '-' )?
            	int alt9 = 2;
            	int LA9_0 = input.LA(1);

            	if ( (LA9_0 == 41) )
            	{
            	    alt9 = 1;
            	}
            	switch (alt9) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:169:7: '-'
            	        {
            	        	Match(input,41,FOLLOW_41_in_unaryExpr634); 
            	        	isNegative = true;

            	        }
            	        break;

            	}

            	PushFollow(FOLLOW_primaryExpr_in_unaryExpr649);
            	e = primaryExpr();
            	state._fsp--;

            	retval.result = e != null ? e.result : default(Expr);
            	if (isNegative) {
            	    // Negation is a one-argument '-' call rather than a negative literal: -5
            	    // becomes FunctionCallExpr("-", [LiteralExpr 5]), and since Start is the sign,
            	    // its Range includes the '-'.
            	    retval.result = new FunctionCallExpr("-", new Expr[] {retval.result});
            	}
            	retval.Stop = input.LT(-1);
            	// Without a sign this reassigns the primary node's own Range to the same span.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "unaryExpr"

    public class primaryExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "primaryExpr"
    // Parser/MicroflowExpression.g:176:1: primaryExpr returns [Expr result] : ( '(' e= expr ')' | literalExpr | enumerationValue | constantExpr | runtimeTokenExpr | functionCall | variableExpr );
    public MicroflowExpressionParser.primaryExpr_return primaryExpr() // throws RecognitionException [1]
    {   
        // Dispatches on one token of lookahead to the seven operand forms; QUALIFIED_NAME and any
        // token not listed raise NoViableAltException, so a qualified name can only appear inside
        // a member path.
        MicroflowExpressionParser.primaryExpr_return retval = new MicroflowExpressionParser.primaryExpr_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.expr_return e = default(MicroflowExpressionParser.expr_return);

        MicroflowExpressionParser.literalExpr_return literalExpr4 = default(MicroflowExpressionParser.literalExpr_return);

        MicroflowExpressionParser.enumerationValue_return enumerationValue5 = default(MicroflowExpressionParser.enumerationValue_return);

        MicroflowExpressionParser.constantExpr_return constantExpr6 = default(MicroflowExpressionParser.constantExpr_return);

        MicroflowExpressionParser.runtimeTokenExpr_return runtimeTokenExpr7 = default(MicroflowExpressionParser.runtimeTokenExpr_return);

        MicroflowExpressionParser.functionCall_return functionCall8 = default(MicroflowExpressionParser.functionCall_return);

        MicroflowExpressionParser.variableExpr_return variableExpr9 = default(MicroflowExpressionParser.variableExpr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:177:3: ( '(' e= expr ')' | literalExpr | enumerationValue | constantExpr | runtimeTokenExpr | functionCall | variableExpr )
            int alt10 = 7;
            switch ( input.LA(1) ) 
            {
            case TRUE:
            case FALSE:
            case EMPTY:
            case INT:
            case FLOAT:
            case STRING:
            	{
                alt10 = 2;
                }
                break;
            case ENUMERATION_VALUE:
            	{
                alt10 = 3;
                }
                break;
            case CONSTANT:
            	{
                alt10 = 4;
                }
                break;
            case RUNTIME_TOKEN:
            	{
                alt10 = 5;
                }
                break;
            // An IDENTIFIER always starts a function call at this level, so a bare name without
            // '(' fails in functionCall's Match.
            case IDENTIFIER:
            	{
                alt10 = 6;
                }
                break;
            case VARIABLE:
            	{
                alt10 = 7;
                }
                break;
            // 44 is '(' and starts a parenthesised sub-expression, which may again be an IF
            // expression.
            case 44:
            	{
                alt10 = 1;
                }
                break;
            	default:
            	    NoViableAltException nvae_d10s0 =
            	        new NoViableAltException("", 9, 0, input);

            	    throw nvae_d10s0;
            }

            switch (alt10) 
            {
                case 1 :
                    // Parser/MicroflowExpression.g:178:5: '(' e= expr ')'
                    {
                    	Match(input,44,FOLLOW_44_in_primaryExpr685); 
                    	PushFollow(FOLLOW_expr_in_primaryExpr687);
                    	e = expr();
                    	state._fsp--;

                    	// 45 is ')', required to close the group; a missing one ends the parse
                    	// here.
                    	Match(input,45,FOLLOW_45_in_primaryExpr689); 
                    	// Parentheses add no node of their own; the inner tree is returned as it
                    	// is.
                    	retval.result = e != null ? e.result : default(Expr);

                    }
                    break;
                case 2 :
                    // Parser/MicroflowExpression.g:180:5: literalExpr
                    {
                    	PushFollow(FOLLOW_literalExpr_in_primaryExpr700);
                    	literalExpr4 = literalExpr();
                    	state._fsp--;

                    	retval.result = literalExpr4 != null ? literalExpr4.result : default(Expr);

                    }
                    break;
                case 3 :
                    // Parser/MicroflowExpression.g:182:5: enumerationValue
                    {
                    	PushFollow(FOLLOW_enumerationValue_in_primaryExpr712);
                    	enumerationValue5 = enumerationValue();
                    	state._fsp--;

                    	retval.result = enumerationValue5 != null ? enumerationValue5.result : default(Expr);

                    }
                    break;
                case 4 :
                    // Parser/MicroflowExpression.g:184:5: constantExpr
                    {
                    	PushFollow(FOLLOW_constantExpr_in_primaryExpr722);
                    	constantExpr6 = constantExpr();
                    	state._fsp--;

                    	retval.result = constantExpr6 != null ? constantExpr6.result : default(Expr);

                    }
                    break;
                case 5 :
                    // Parser/MicroflowExpression.g:186:5: runtimeTokenExpr
                    {
                    	PushFollow(FOLLOW_runtimeTokenExpr_in_primaryExpr733);
                    	runtimeTokenExpr7 = runtimeTokenExpr();
                    	state._fsp--;

                    	retval.result = runtimeTokenExpr7 != null ? runtimeTokenExpr7.result : default(Expr);

                    }
                    break;
                case 6 :
                    // Parser/MicroflowExpression.g:188:5: functionCall
                    {
                    	PushFollow(FOLLOW_functionCall_in_primaryExpr744);
                    	functionCall8 = functionCall();
                    	state._fsp--;

                    	retval.result = functionCall8 != null ? functionCall8.result : default(FunctionCallExpr);

                    }
                    break;
                case 7 :
                    // Parser/MicroflowExpression.g:190:5: variableExpr
                    {
                    	PushFollow(FOLLOW_variableExpr_in_primaryExpr755);
                    	variableExpr9 = variableExpr();
                    	state._fsp--;

                    	retval.result = variableExpr9 != null ? variableExpr9.result : default(VariableExpr);

                    }
                    break;

            }
            retval.Stop = input.LT(-1);
            // For a parenthesised group this overwrites the inner node's Range so it includes the
            // brackets: with (1+2), additiveExpr first sets a start at 1 and length 3, and this
            // line resets it to start at ( with length 5.
            retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "primaryExpr"

    public class literalExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "literalExpr"
    // Parser/MicroflowExpression.g:194:1: literalExpr returns [Expr result] : ( TRUE | FALSE | EMPTY | INT | FLOAT | STRING );
    public MicroflowExpressionParser.literalExpr_return literalExpr() // throws RecognitionException [1]
    {   
        // Maps each literal token to a LiteralExpr holding a bool, null for EMPTY, a long, a
        // double or a string.
        MicroflowExpressionParser.literalExpr_return retval = new MicroflowExpressionParser.literalExpr_return();
        retval.Start = input.LT(1);

        IToken INT10 = null;
        IToken FLOAT11 = null;
        IToken STRING12 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:195:3: ( TRUE | FALSE | EMPTY | INT | FLOAT | STRING )
            int alt11 = 6;
            // The same six tokens that sent primaryExpr here; the default branch is only reached
            // when this rule is called on its own.
            switch ( input.LA(1) ) 
            {
            	case TRUE:
            		{
                    alt11 = 1;
                    }
                    break;
            	case FALSE:
            		{
                    alt11 = 2;
                    }
                    break;
            	case EMPTY:
            		{
                    alt11 = 3;
                    }
                    break;
            	case INT:
            		{
                    alt11 = 4;
                    }
                    break;
            	case FLOAT:
            		{
                    alt11 = 5;
                    }
                    break;
            	case STRING:
            		{
                    alt11 = 6;
                    }
                    break;
            	default:
            	    {
            	        NoViableAltException nvae_d11s0 =
            	            new NoViableAltException("", 10, 0, input);

            	        throw nvae_d11s0;
            	    }
            }

            switch (alt11) 
            {
                case 1 :
                    // Parser/MicroflowExpression.g:196:5: TRUE
                    {
                    	Match(input,TRUE,FOLLOW_TRUE_in_literalExpr783); 
                    	retval.result = new LiteralExpr(true);

                    }
                    break;
                case 2 :
                    // Parser/MicroflowExpression.g:198:5: FALSE
                    {
                    	Match(input,FALSE,FOLLOW_FALSE_in_literalExpr796); 
                    	retval.result = new LiteralExpr(false);

                    }
                    break;
                case 3 :
                    // Parser/MicroflowExpression.g:200:5: EMPTY
                    {
                    	Match(input,EMPTY,FOLLOW_EMPTY_in_literalExpr809); 
                    	// EMPTY is represented by a literal whose value is null.
                    	retval.result = new LiteralExpr(null);

                    }
                    break;
                case 4 :
                    // Parser/MicroflowExpression.g:202:5: INT
                    {
                    	INT10=(IToken)Match(input,INT,FOLLOW_INT_in_literalExpr822); 
                    	// The text-to-long conversion is left to AntlrUtil.ParseLong, which is
                    	// also given the input stream.
                    	retval.result = new LiteralExpr(AntlrUtil.ParseLong(INT10.Text, input));

                    }
                    break;
                case 5 :
                    // Parser/MicroflowExpression.g:204:5: FLOAT
                    {
                    	FLOAT11=(IToken)Match(input,FLOAT,FOLLOW_FLOAT_in_literalExpr836); 
                    	// Likewise the decimal conversion is left to AntlrUtil.ParseDouble.
                    	retval.result = new LiteralExpr(AntlrUtil.ParseDouble(FLOAT11.Text, input));

                    }
                    break;
                case 6 :
                    // Parser/MicroflowExpression.g:206:5: STRING
                    {
                    	STRING12=(IToken)Match(input,STRING,FOLLOW_STRING_in_literalExpr849); 
                    	// Drops the first and last characters of the token and then collapses each
                    	// doubled single quote into one: the 7-character token 'it''s' becomes
                    	// it''s and then it's.
                    	retval.result = new LiteralExpr(STRING12.Text.Substring(1, STRING12.Text.Length - 2).Replace("''", "'"));

                    }
                    break;

            }
            retval.Stop = input.LT(-1);
            retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "literalExpr"

    public class enumerationValue_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "enumerationValue"
    // Parser/MicroflowExpression.g:210:1: enumerationValue returns [Expr result] : ENUMERATION_VALUE ;
    public MicroflowExpressionParser.enumerationValue_return enumerationValue() // throws RecognitionException [1]
    {   
        // Wraps one ENUMERATION_VALUE token; the EnumerationValueExpr receives the token itself
        // rather than only its text.
        MicroflowExpressionParser.enumerationValue_return retval = new MicroflowExpressionParser.enumerationValue_return();
        retval.Start = input.LT(1);

        IToken ENUMERATION_VALUE13 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:211:3: ( ENUMERATION_VALUE )
            // Parser/MicroflowExpression.g:212:5: ENUMERATION_VALUE
            {
            	ENUMERATION_VALUE13=(IToken)Match(input,ENUMERATION_VALUE,FOLLOW_ENUMERATION_VALUE_in_enumerationValue881); 
            	retval.result = new EnumerationValueExpr(ENUMERATION_VALUE13);
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "enumerationValue"

    public class constantExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "constantExpr"
    // Parser/MicroflowExpression.g:215:1: constantExpr returns [Expr result] : CONSTANT ;
    public MicroflowExpressionParser.constantExpr_return constantExpr() // throws RecognitionException [1]
    {   
        // Wraps one CONSTANT token in a ConstantExpr, again passing the whole token.
        MicroflowExpressionParser.constantExpr_return retval = new MicroflowExpressionParser.constantExpr_return();
        retval.Start = input.LT(1);

        IToken CONSTANT14 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:216:3: ( CONSTANT )
            // Parser/MicroflowExpression.g:217:5: CONSTANT
            {
            	CONSTANT14=(IToken)Match(input,CONSTANT,FOLLOW_CONSTANT_in_constantExpr909); 
            	retval.result = new ConstantExpr(CONSTANT14);
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "constantExpr"

    public class runtimeTokenExpr_return : ParserRuleReturnScope
    {
        public Expr result;
    };

    // $ANTLR start "runtimeTokenExpr"
    // Parser/MicroflowExpression.g:220:1: runtimeTokenExpr returns [Expr result] : RUNTIME_TOKEN ;
    public MicroflowExpressionParser.runtimeTokenExpr_return runtimeTokenExpr() // throws RecognitionException [1]
    {   
        // Wraps one RUNTIME_TOKEN in a RuntimeTokenExpr built from part of its text.
        MicroflowExpressionParser.runtimeTokenExpr_return retval = new MicroflowExpressionParser.runtimeTokenExpr_return();
        retval.Start = input.LT(1);

        IToken RUNTIME_TOKEN15 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:221:3: ( RUNTIME_TOKEN )
            // Parser/MicroflowExpression.g:222:5: RUNTIME_TOKEN
            {
            	RUNTIME_TOKEN15=(IToken)Match(input,RUNTIME_TOKEN,FOLLOW_RUNTIME_TOKEN_in_runtimeTokenExpr937); 
            	         	 // Keeps only the middle of the token text by dropping two characters
            	         	 // at each end: a 10-character token yields its 6 middle characters.
            	         	 retval.result = new RuntimeTokenExpr(RUNTIME_TOKEN15.Text.Substring(2,RUNTIME_TOKEN15.Text.Length - 4));
            	         
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "runtimeTokenExpr"

    public class functionCall_return : ParserRuleReturnScope
    {
        public FunctionCallExpr result;
    };

    // $ANTLR start "functionCall"
    // Parser/MicroflowExpression.g:228:1: functionCall returns [FunctionCallExpr result] : IDENTIFIER '(' (a1= expr ( ',' a2= expr )* )? ')' ;
    public MicroflowExpressionParser.functionCall_return functionCall() // throws RecognitionException [1]
    {   
        // Parses a function name, '(' (44), zero or more comma-separated expressions and ')' (45).
        MicroflowExpressionParser.functionCall_return retval = new MicroflowExpressionParser.functionCall_return();
        retval.Start = input.LT(1);

        IToken IDENTIFIER16 = null;
        MicroflowExpressionParser.expr_return a1 = default(MicroflowExpressionParser.expr_return);

        MicroflowExpressionParser.expr_return a2 = default(MicroflowExpressionParser.expr_return);


        try 
    	{
            // Parser/MicroflowExpression.g:231:3: ( IDENTIFIER '(' (a1= expr ( ',' a2= expr )* )? ')' )
            // Parser/MicroflowExpression.g:232:5: IDENTIFIER '(' (a1= expr ( ',' a2= expr )* )? ')'
            {
            	IDENTIFIER16=(IToken)Match(input,IDENTIFIER,FOLLOW_IDENTIFIER_in_functionCall965); 
            	Match(input,44,FOLLOW_44_in_functionCall967); 
            	// The call node is created from the name token before any argument is parsed, and
            	// each argument is then appended to Arguments in source order.
            	retval.result = new FunctionCallExpr(IDENTIFIER16);
            	// Parser/MicroflowExpression.g:234:5: (a1= expr ( ',' a2= expr )* )?
            	int alt13 = 2;
            	int LA13_0 = input.LA(1);

            	// The argument list is entered only if the next token can start an expression: IF,
            	// a literal, enumeration value, constant, runtime token, identifier, variable, '-'
            	// or '('. Otherwise Arguments stays empty, so f() yields a call with no arguments.
            	if ( (LA13_0 == IF || ((LA13_0 >= TRUE && LA13_0 <= VARIABLE) || LA13_0 == 41 || LA13_0 == 44)) )
            	{
            	    alt13 = 1;
            	}
            	switch (alt13) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:235:7: a1= expr ( ',' a2= expr )*
            	        {
            	        	PushFollow(FOLLOW_expr_in_functionCall997);
            	        	a1 = expr();
            	        	state._fsp--;

            	        	// Each argument is a full expression, so if-expressions and nested
            	        	// calls are allowed, e.g. f(g(1), if a then 1 else 2).
            	        	retval.result.Arguments.Add(a1 != null ? a1.result : default(Expr));
            	        	// Parser/MicroflowExpression.g:236:7: ( ',' a2= expr )*
            	        	do 
            	        	{
            	        	    int alt12 = 2;
            	        	    int LA12_0 = input.LA(1);

            	        	    // 46 is ','; each comma must be followed by a full expression, so
            	        	    // f(1,) fails in expr when it meets ')'.
            	        	    if ( (LA12_0 == 46) )
            	        	    {
            	        	        alt12 = 1;
            	        	    }


            	        	    switch (alt12) 
            	        		{
            	        			case 1 :
            	        			    // Parser/MicroflowExpression.g:237:9: ',' a2= expr
            	        			    {
            	        			    	Match(input,46,FOLLOW_46_in_functionCall1015); 
            	        			    	PushFollow(FOLLOW_expr_in_functionCall1021);
            	        			    	a2 = expr();
            	        			    	state._fsp--;

            	        			    	retval.result.Arguments.Add(a2 != null ? a2.result : default(Expr));

            	        			    }
            	        			    break;

            	        			default:
            	        			    goto loop12;
            	        	    }
            	        	} while (true);

            	        	loop12:
            	        		;	// Stops C# compiler whining that label 'loop12' has no statements


            	        }
            	        break;

            	}

            	// The closing ')' (45) is required; f(1 2 fails here on the 2.
            	Match(input,45,FOLLOW_45_in_functionCall1047); 
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "functionCall"

    public class variableExpr_return : ParserRuleReturnScope
    {
        public VariableExpr result;
    };

    // $ANTLR start "variableExpr"
    // Parser/MicroflowExpression.g:244:1: variableExpr returns [VariableExpr result] : VARIABLE ( '/' member[$result] )? ;
    public MicroflowExpressionParser.variableExpr_return variableExpr() // throws RecognitionException [1]
    {   
        // Parses a VARIABLE optionally followed by '/' (47) and one member step; deeper paths come
        // from member recursing through entity.
        MicroflowExpressionParser.variableExpr_return retval = new MicroflowExpressionParser.variableExpr_return();
        retval.Start = input.LT(1);

        IToken VARIABLE17 = null;
        MicroflowExpressionParser.member_return member18 = default(MicroflowExpressionParser.member_return);


        try 
    	{
            // Parser/MicroflowExpression.g:245:3: ( VARIABLE ( '/' member[$result] )? )
            // Parser/MicroflowExpression.g:246:5: VARIABLE ( '/' member[$result] )?
            {
            	VARIABLE17=(IToken)Match(input,VARIABLE,FOLLOW_VARIABLE_in_variableExpr1077); 
            	// The VariableExpr is created before the member path so it can be passed to member
            	// as the parent context.
            	retval.result = new VariableExpr(VARIABLE17);
            	// Parser/MicroflowExpression.g:247:5: ( '/' member[$result] )?
            	int alt14 = 2;
            	int LA14_0 = input.LA(1);

            	// A '/' right after a variable is always taken as the start of a member path,
            	// after which member requires an IDENTIFIER or QUALIFIED_NAME.
            	if ( (LA14_0 == 47) )
            	{
            	    alt14 = 1;
            	}
            	switch (alt14) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:248:7: '/' member[$result]
            	        {
            	        	Match(input,47,FOLLOW_47_in_variableExpr1103); 
            	        	if (autoCompletionEnabled) {
            	        	           // The scope name is the variable token's text without its
            	        	           // first character. It is pushed before member is parsed, so
            	        	           // if member fails the exception leaves with this scope
            	        	           // still on top.
            	        	           autoCompletion.Push(new VariableMemberScope(VARIABLE17.Text.Substring(1), context));
            	        	         }
            	        	PushFollow(FOLLOW_member_in_variableExpr1131);
            	        	// Passing the VariableExpr makes it the ParentContext of the member
            	        	// step that member builds.
            	        	member18 = member(retval.result);
            	        	state._fsp--;

            	        	retval.result.Member = member18 != null ? member18.result : default(PathStep);
            	        	if (autoCompletionEnabled) {
            	        	          // The scope is popped only when the cursor lies strictly
            	        	          // beyond the member's last token; with the cursor inside or
            	        	          // right at the end of the member name it stays on top for
            	        	          // GetAutoCompletionScope.
            	        	          if (IsAfter(member18 != null ? member18.Stop : null)) {
            	        	            autoCompletion.Pop();
            	        	          }
            	        	        }

            	        }
            	        break;

            	}

            	retval.Stop = input.LT(-1);
            	// The Range covers the variable and any member path after it.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "variableExpr"

    public class member_return : ParserRuleReturnScope
    {
        public PathStep result;
    };

    // $ANTLR start "member"
    // Parser/MicroflowExpression.g:261:1: member[IPathStepContext stepContext] returns [PathStep result] : (a= attribute | entity[stepContext] | association );
    public MicroflowExpressionParser.member_return member(IPathStepContext stepContext) // throws RecognitionException [1]
    {   
        // Chooses the kind of step: an IDENTIFIER is an attribute, while a QUALIFIED_NAME needs a
        // second token of lookahead to tell an entity step from an association.
        MicroflowExpressionParser.member_return retval = new MicroflowExpressionParser.member_return();
        retval.Start = input.LT(1);

        MicroflowExpressionParser.attribute_return a = default(MicroflowExpressionParser.attribute_return);

        MicroflowExpressionParser.entity_return entity19 = default(MicroflowExpressionParser.entity_return);

        MicroflowExpressionParser.association_return association20 = default(MicroflowExpressionParser.association_return);


        try 
    	{
            // Parser/MicroflowExpression.g:262:3: (a= attribute | entity[stepContext] | association )
            int alt15 = 3;
            switch ( input.LA(1) ) 
            {
            case IDENTIFIER:
            	{
                alt15 = 1;
                }
                break;
            case QUALIFIED_NAME:
            	{
                // A following '/' (47) means an entity step with its own path. Otherwise the name
                // is an association only if the next token can legally end a path: EOF, THEN
                // through MOD, token types 34 to 43, ')' or ','; anything else raises
                // NoViableAltException.
                int LA15_2 = input.LA(2);

                if ( (LA15_2 == 47) )
                {
                    alt15 = 2;
                }
                else if ( (LA15_2 == EOF || (LA15_2 >= THEN && LA15_2 <= MOD) || (LA15_2 >= 34 && LA15_2 <= 43) || (LA15_2 >= 45 && LA15_2 <= 46)) )
                {
                    alt15 = 3;
                }
                else 
                {
                    NoViableAltException nvae_d15s2 =
                        new NoViableAltException("", 14, 2, input);

                    throw nvae_d15s2;
                }
                }
                break;
            	default:
            	    NoViableAltException nvae_d15s0 =
            	        new NoViableAltException("", 14, 0, input);

            	    throw nvae_d15s0;
            }

            switch (alt15) 
            {
                case 1 :
                    // Parser/MicroflowExpression.g:263:5: a= attribute
                    {
                    	PushFollow(FOLLOW_attribute_in_member1180);
                    	a = attribute();
                    	state._fsp--;

                    	AttributeStep result = a != null ? a.result : default(AttributeStep);
                    	// Each branch sets ParentContext to the context passed in, linking the new
                    	// step to the variable or entity before it, and then returns it as the
                    	// general PathStep.
                    	result.ParentContext = stepContext; retval.result = result;

                    }
                    break;
                case 2 :
                    // Parser/MicroflowExpression.g:264:5: entity[stepContext]
                    {
                    	PushFollow(FOLLOW_entity_in_member1200);
                    	entity19 = entity(stepContext);
                    	state._fsp--;

                    	EntityStep result = entity19 != null ? entity19.result : default(EntityStep);
                    	result.ParentContext = stepContext; retval.result = result;

                    }
                    break;
                case 3 :
                    // Parser/MicroflowExpression.g:265:5: association
                    {
                    	PushFollow(FOLLOW_association_in_member1219);
                    	association20 = association();
                    	state._fsp--;

                    	AssociationStep result = association20 != null ? association20.result : default(AssociationStep);
                    	result.ParentContext = stepContext; retval.result = result;

                    }
                    break;

            }
            // Unlike most other rules, member sets no Range; the step keeps the one its sub-rule
            // assigned.
            retval.Stop = input.LT(-1);
        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "member"

    public class attribute_return : ParserRuleReturnScope
    {
        public AttributeStep result;
    };

    // $ANTLR start "attribute"
    // Parser/MicroflowExpression.g:268:1: attribute returns [AttributeStep result] : IDENTIFIER ;
    public MicroflowExpressionParser.attribute_return attribute() // throws RecognitionException [1]
    {   
        // Builds an AttributeStep from a single IDENTIFIER token; its parent link is set
        // afterwards by member.
        MicroflowExpressionParser.attribute_return retval = new MicroflowExpressionParser.attribute_return();
        retval.Start = input.LT(1);

        IToken IDENTIFIER21 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:269:3: ( IDENTIFIER )
            // Parser/MicroflowExpression.g:270:5: IDENTIFIER
            {
            	IDENTIFIER21=(IToken)Match(input,IDENTIFIER,FOLLOW_IDENTIFIER_in_attribute1255); 
            	retval.result = new AttributeStep(IDENTIFIER21);
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "attribute"

    public class association_return : ParserRuleReturnScope
    {
        public AssociationStep result;
    };

    // $ANTLR start "association"
    // Parser/MicroflowExpression.g:274:1: association returns [AssociationStep result] : QUALIFIED_NAME ;
    public MicroflowExpressionParser.association_return association() // throws RecognitionException [1]
    {   
        // Builds an AssociationStep from a lone QUALIFIED_NAME; member calls it only when
        // lookahead shows that the path ends with this name.
        MicroflowExpressionParser.association_return retval = new MicroflowExpressionParser.association_return();
        retval.Start = input.LT(1);

        IToken QUALIFIED_NAME22 = null;

        try 
    	{
            // Parser/MicroflowExpression.g:275:3: ( QUALIFIED_NAME )
            // Parser/MicroflowExpression.g:276:5: QUALIFIED_NAME
            {
            	QUALIFIED_NAME22=(IToken)Match(input,QUALIFIED_NAME,FOLLOW_QUALIFIED_NAME_in_association1283); 
            	retval.result = new AssociationStep(QUALIFIED_NAME22);
            	retval.Stop = input.LT(-1);
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);

            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "association"

    public class entity_return : ParserRuleReturnScope
    {
        public EntityStep result;
    };

    // $ANTLR start "entity"
    // Parser/MicroflowExpression.g:280:1: entity[IPathStepContext stepContext] returns [EntityStep result] : QUALIFIED_NAME '/' m1= QUALIFIED_NAME ( '/' member[$result] )? ;
    public MicroflowExpressionParser.entity_return entity(IPathStepContext stepContext) // throws RecognitionException [1]
    {   
        // Parses QUALIFIED_NAME '/' QUALIFIED_NAME with an optional further '/' member, recursing
        // through member for longer paths such as a/b/c/d.
        MicroflowExpressionParser.entity_return retval = new MicroflowExpressionParser.entity_return();
        retval.Start = input.LT(1);

        IToken QUALIFIED_NAME23 = null;
        IToken m1 = null;
        MicroflowExpressionParser.member_return member24 = default(MicroflowExpressionParser.member_return);


        try 
    	{
            // Parser/MicroflowExpression.g:281:3: ( QUALIFIED_NAME '/' m1= QUALIFIED_NAME ( '/' member[$result] )? )
            // Parser/MicroflowExpression.g:282:5: QUALIFIED_NAME '/' m1= QUALIFIED_NAME ( '/' member[$result] )?
            {
            	QUALIFIED_NAME23=(IToken)Match(input,QUALIFIED_NAME,FOLLOW_QUALIFIED_NAME_in_entity1325); 
            	Match(input,47,FOLLOW_47_in_entity1335); 
            	if (autoCompletionEnabled) {
            	          // The association scope is pushed between the '/' and the second name,
            	          // so if that name is missing or of another type, Match throws with this
            	          // scope still on top for auto-completion.
            	          autoCompletion.Push(new AssociationMemberScope(QUALIFIED_NAME23.Text, stepContext, context));
            	        }
            	m1=(IToken)Match(input,QUALIFIED_NAME,FOLLOW_QUALIFIED_NAME_in_entity1359); 
            	  // The step is held in a local because the nested member call needs it as its
            	  // context before retval.result is assigned.
            	  EntityStep result = new EntityStep(QUALIFIED_NAME23, m1);
            	if (autoCompletionEnabled) {
            	          // Once the second name has matched, the association scope is popped
            	          // whatever the cursor position.
            	          autoCompletion.Pop();
            	        }
            	// Parser/MicroflowExpression.g:294:5: ( '/' member[$result] )?
            	int alt16 = 2;
            	int LA16_0 = input.LA(1);

            	// A further '/' continues the path; any other token ends it here.
            	if ( (LA16_0 == 47) )
            	{
            	    alt16 = 1;
            	}
            	switch (alt16) 
            	{
            	    case 1 :
            	        // Parser/MicroflowExpression.g:295:7: '/' member[$result]
            	        {
            	        	Match(input,47,FOLLOW_47_in_entity1393); 
            	        	if (autoCompletionEnabled) {
            	        	          // Pushed with both names before the nested member is parsed,
            	        	          // in the same way as variableExpr, so a failing member
            	        	          // leaves it on top.
            	        	          autoCompletion.Push(new EntityMemberScope(QUALIFIED_NAME23.Text, m1.Text, context));
            	        	        }
            	        	PushFollow(FOLLOW_member_in_entity1425);
            	        	// Passing result makes this entity the ParentContext of the nested
            	        	// step.
            	        	member24 = member(result);
            	        	state._fsp--;

            	        	PathStep memberResult = member24 != null ? member24.result : default(PathStep);
            	        	result.Member = memberResult;
            	        	if (autoCompletionEnabled) {
            	        	          // Same rule as in variableExpr: the scope is popped only
            	        	          // when the cursor lies past the nested member's last token.
            	        	          if (IsAfter(member24 != null ? member24.Stop : null)) {
            	        	            autoCompletion.Pop();
            	        	          }
            	        	        }

            	        }
            	        break;

            	}

            	retval.result = result;
            	retval.Stop = input.LT(-1);
            	// The Range runs from the first qualified name to the end of any nested member
            	// path.
            	retval.result.Range = new TextRange(retval.Start.Line, retval.Start.CharPositionInLine, input.ToString(retval.Start, input.LT(-1)).Length);
            }

        }
        catch (RecognitionException re) 
    	{
            ReportError(re);
            Recover(input,re);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "entity"

    #region DFA

    private void InitializeCyclicDFAs()
    {
    }
     
    #endregion

    #region Follow sets
    /// <summary>
    /// Follow sets passed to PushFollow and Match, each named after the element and the rule
    /// position it belongs to; the Antlr runtime consults them when a match fails, and they must
    /// stay in step with the token codes above.
    /// </summary>
    public static readonly BitSet FOLLOW_expr_in_microflowExpression93 = new BitSet(new ulong[]{0x0UL});
    public static readonly BitSet FOLLOW_EOF_in_microflowExpression95 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_ifExpr_in_expr123 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_orExpr_in_expr133 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_IF_in_ifExpr161 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_orExpr_in_ifExpr167 = new BitSet(new ulong[]{0x20UL});
    public static readonly BitSet FOLLOW_THEN_in_ifExpr169 = new BitSet(new ulong[]{0x1200003FF810UL});
    public static readonly BitSet FOLLOW_expr_in_ifExpr175 = new BitSet(new ulong[]{0x40UL});
    public static readonly BitSet FOLLOW_ELSE_in_ifExpr177 = new BitSet(new ulong[]{0x1200003FF810UL});
    public static readonly BitSet FOLLOW_expr_in_ifExpr183 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_andExpr_in_orExpr218 = new BitSet(new ulong[]{0x82UL});
    public static readonly BitSet FOLLOW_OR_in_orExpr232 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_andExpr_in_orExpr238 = new BitSet(new ulong[]{0x82UL});
    public static readonly BitSet FOLLOW_equalityExpr_in_andExpr280 = new BitSet(new ulong[]{0x102UL});
    public static readonly BitSet FOLLOW_AND_in_andExpr294 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_equalityExpr_in_andExpr300 = new BitSet(new ulong[]{0x102UL});
    public static readonly BitSet FOLLOW_relationalExpr_in_equalityExpr347 = new BitSet(new ulong[]{0xC00000002UL});
    public static readonly BitSet FOLLOW_set_in_equalityExpr365 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_relationalExpr_in_equalityExpr379 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_additiveExpr_in_relationalExpr414 = new BitSet(new ulong[]{0xF000000002UL});
    public static readonly BitSet FOLLOW_set_in_relationalExpr432 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_additiveExpr_in_relationalExpr454 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_multiplicativeExpr_in_additiveExpr489 = new BitSet(new ulong[]{0x30000000002UL});
    public static readonly BitSet FOLLOW_set_in_additiveExpr507 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_multiplicativeExpr_in_additiveExpr521 = new BitSet(new ulong[]{0x30000000002UL});
    public static readonly BitSet FOLLOW_unaryExpr_in_multiplicativeExpr556 = new BitSet(new ulong[]{0xC0000000602UL});
    public static readonly BitSet FOLLOW_set_in_multiplicativeExpr574 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_unaryExpr_in_multiplicativeExpr596 = new BitSet(new ulong[]{0xC0000000602UL});
    public static readonly BitSet FOLLOW_41_in_unaryExpr634 = new BitSet(new ulong[]{0x1200003FF800UL});
    public static readonly BitSet FOLLOW_primaryExpr_in_unaryExpr649 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_44_in_primaryExpr685 = new BitSet(new ulong[]{0x1200003FF810UL});
    public static readonly BitSet FOLLOW_expr_in_primaryExpr687 = new BitSet(new ulong[]{0x200000000000UL});
    public static readonly BitSet FOLLOW_45_in_primaryExpr689 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_literalExpr_in_primaryExpr700 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_enumerationValue_in_primaryExpr712 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_constantExpr_in_primaryExpr722 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_runtimeTokenExpr_in_primaryExpr733 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_functionCall_in_primaryExpr744 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_variableExpr_in_primaryExpr755 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_TRUE_in_literalExpr783 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_FALSE_in_literalExpr796 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_EMPTY_in_literalExpr809 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_INT_in_literalExpr822 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_FLOAT_in_literalExpr836 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_STRING_in_literalExpr849 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_ENUMERATION_VALUE_in_enumerationValue881 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_CONSTANT_in_constantExpr909 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_RUNTIME_TOKEN_in_runtimeTokenExpr937 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_IDENTIFIER_in_functionCall965 = new BitSet(new ulong[]{0x100000000000UL});
    public static readonly BitSet FOLLOW_44_in_functionCall967 = new BitSet(new ulong[]{0x3200003FF810UL});
    public static readonly BitSet FOLLOW_expr_in_functionCall997 = new BitSet(new ulong[]{0x600000000000UL});
    public static readonly BitSet FOLLOW_46_in_functionCall1015 = new BitSet(new ulong[]{0x1200003FF810UL});
    public static readonly BitSet FOLLOW_expr_in_functionCall1021 = new BitSet(new ulong[]{0x600000000000UL});
    public static readonly BitSet FOLLOW_45_in_functionCall1047 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_VARIABLE_in_variableExpr1077 = new BitSet(new ulong[]{0x800000000002UL});
    public static readonly BitSet FOLLOW_47_in_variableExpr1103 = new BitSet(new ulong[]{0x500000UL});
    public static readonly BitSet FOLLOW_member_in_variableExpr1131 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_attribute_in_member1180 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_entity_in_member1200 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_association_in_member1219 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_IDENTIFIER_in_attribute1255 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_QUALIFIED_NAME_in_association1283 = new BitSet(new ulong[]{0x2UL});
    public static readonly BitSet FOLLOW_QUALIFIED_NAME_in_entity1325 = new BitSet(new ulong[]{0x800000000000UL});
    public static readonly BitSet FOLLOW_47_in_entity1335 = new BitSet(new ulong[]{0x400000UL});
    public static readonly BitSet FOLLOW_QUALIFIED_NAME_in_entity1359 = new BitSet(new ulong[]{0x800000000002UL});
    public static readonly BitSet FOLLOW_47_in_entity1393 = new BitSet(new ulong[]{0x500000UL});
    public static readonly BitSet FOLLOW_member_in_entity1425 = new BitSet(new ulong[]{0x2UL});
    #endregion
}

}
