/*
 * Splits microflow expression text into tokens for an ANTLR 3 parser. mTokens takes an alternative
 * number from 1 to 41 from PredictToken and calls the matching mX rule method, which consumes
 * characters through Match, MatchRange, MatchAny or input.Consume and then writes the token type
 * and channel into this.state, where the base Lexer picks them up to build the emitted token.
 * Besides complete literals, names, variables, constants and [% %] runtime tokens, it has
 * INCOMPLETE_ rules for their truncated forms, plus a one-character wildcard, so unfinished or
 * unexpected text can still get a token type. Whitespace goes to the hidden channel. The encoded
 * DFA15 tables, the DFA15 class and DFA15_SpecialStateTransition make up the decision machinery
 * that InitializeCyclicDFAs binds to each instance, and every constructor path runs it once.
 */
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using Stack 		= System.Collections.Stack;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

namespace Zenranix.Modeler.Microflows.Expressions
{
public partial class MicroflowExpressionLexer : Lexer {
    /// <summary>
    /// Aliases for the runtime's channel numbers. Tokens placed on HIDDEN are still emitted, but a
    /// CommonTokenStream reading the default channel passes over them.
    /// </summary>
    private const int DEFAULT_TOKEN_CHANNEL = TokenChannels.Default;
    private const int HIDDEN = TokenChannels.Hidden;
    /// <summary>
    /// Token type numbers that the rules below store in state.type. A token carries only this
    /// integer, so renumbering one changes what every consumer sees. T__34 to T__47 are the
    /// operator and punctuation tokens (=, !=, &lt;, &gt;, &lt;=, &gt;=, +, -, *, :, (, ), comma
    /// and /). EOF is -1, the value the stream returns past its last character.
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

    /// <summary>
    /// Passes nothing to the base class, so no character stream is attached yet. One has to be
    /// supplied before mTokens runs, because every rule reads from input.
    /// </summary>
    public MicroflowExpressionLexer() 
    {
		InitializeCyclicDFAs();
    }
    /// <summary>
    /// Chains to the two-argument constructor with a null shared state, so the DFA set-up runs
    /// exactly once on this path as well.
    /// </summary>
    public MicroflowExpressionLexer(ICharStream input)
		: this(input, null) {
    }
    /// <summary>
    /// The shared state is where each rule leaves its token type and channel. InitializeCyclicDFAs
    /// runs after the base constructor, so dfa15 is created with this already-initialised lexer as
    /// its recognizer.
    /// </summary>
    public MicroflowExpressionLexer(ICharStream input, RecognizerSharedState state)
		: base(input, state) {
		InitializeCyclicDFAs(); 

    }
    
    /// <summary>
    /// Reports the path of the grammar that these rules follow. It is a fixed string and plays no
    /// part in matching.
    /// </summary>
    override public string GrammarFileName
    {
    	get { return "./Zenranix.Modeler.Core/Microflows/Expressions/Parser/MicroflowExpression.g";} 
    }

    // $ANTLR start "T__34"
    public void mT__34() // throws RecognitionException [2]
    {
    		// Each token rule keeps its type and channel in locals and copies them into this.state
    		// only after the whole match has succeeded. A RecognitionException thrown part-way
    		// therefore leaves state.type and state.channel as they were.
    		int _type = T__34;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Consumes exactly one '='. The rule to run is already chosen when this method is
        	// entered, so nothing here looks at the next character.
        	Match('='); 

        }

        // The base Lexer builds the emitted token from these two fields, so every successful rule
        // has to end by writing both.
        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__34"

    // $ANTLR start "T__35"
    public void mT__35() // throws RecognitionException [2]
    {
    		int _type = T__35;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Match(string) checks the characters in order and throws on the first mismatch. For
        	// example, '!' followed by 'x' fails here instead of yielding a one-character token.
        	Match("!="); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__35"

    // $ANTLR start "T__36"
    public void mT__36() // throws RecognitionException [2]
    {
    		// Same pattern as the other operator rules: the local type is fixed and the channel is
    		// the default.
    		int _type = T__36;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Takes one '<' and leaves whatever follows, including an '=', for the next token.
        	Match('<'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__36"

    // $ANTLR start "T__37"
    public void mT__37() // throws RecognitionException [2]
    {
    		int _type = T__37;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Takes one '>' only. The two-character '>=' is a separate rule, T__39.
        	Match('>'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__37"

    // $ANTLR start "T__38"
    public void mT__38() // throws RecognitionException [2]
    {
    		int _type = T__38;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Both characters are consumed together, so '<=' becomes one T__38 token of length
        	// two.
        	Match("<="); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__38"

    // $ANTLR start "T__39"
    public void mT__39() // throws RecognitionException [2]
    {
    		int _type = T__39;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Two-character '>=', consumed as a unit just like '<='.
        	Match(">="); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__39"

    // $ANTLR start "T__40"
    public void mT__40() // throws RecognitionException [2]
    {
    		int _type = T__40;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// A single '+'. Unary and binary uses are not told apart here.
        	Match('+'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__40"

    // $ANTLR start "T__41"
    public void mT__41() // throws RecognitionException [2]
    {
    		int _type = T__41;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// A single '-'. A following digit is not joined to it, so '-5' becomes T__41 then INT.
        	Match('-'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__41"

    // $ANTLR start "T__42"
    public void mT__42() // throws RecognitionException [2]
    {
    		int _type = T__42;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Multiplication sign as its own token. There is no '**' form.
        	Match('*'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__42"

    // $ANTLR start "T__43"
    public void mT__43() // throws RecognitionException [2]
    {
    		int _type = T__43;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// A single ':'.
        	Match(':'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__43"

    // $ANTLR start "T__44"
    public void mT__44() // throws RecognitionException [2]
    {
    		int _type = T__44;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Opening parenthesis. Nesting depth is not tracked here, and each parenthesis is a
        	// separate token.
        	Match('('); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__44"

    // $ANTLR start "T__45"
    public void mT__45() // throws RecognitionException [2]
    {
    		int _type = T__45;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Closing parenthesis, a single character.
        	Match(')'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__45"

    // $ANTLR start "T__46"
    public void mT__46() // throws RecognitionException [2]
    {
    		int _type = T__46;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Comma, a single character.
        	Match(','); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__46"

    // $ANTLR start "T__47"
    public void mT__47() // throws RecognitionException [2]
    {
    		int _type = T__47;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// A single '/'. The word 'div' is a different token, DIV, matched by mDIV.
        	Match('/'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "T__47"

    // $ANTLR start "IF"
    public void mIF() // throws RecognitionException [2]
    {
    		int _type = IF;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Match compares characters exactly, so only the lowercase spelling passes. No check
        	// is made on the character after 'f', and the rest of the text is left for the next
        	// token.
        	Match("if"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "IF"

    // $ANTLR start "THEN"
    public void mTHEN() // throws RecognitionException [2]
    {
    		int _type = THEN;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Four lowercase letters matched one after another. A mismatch at any position throws.
        	Match("then"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "THEN"

    // $ANTLR start "ELSE"
    public void mELSE() // throws RecognitionException [2]
    {
    		int _type = ELSE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Lowercase 'else', matched character by character.
        	Match("else"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "ELSE"

    // $ANTLR start "OR"
    public void mOR() // throws RecognitionException [2]
    {
    		int _type = OR;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// The word form of the logical operator. No symbol such as '||' is defined in these
        	// rules.
        	Match("or"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "OR"

    // $ANTLR start "AND"
    public void mAND() // throws RecognitionException [2]
    {
    		int _type = AND;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Lowercase 'and', three characters.
        	Match("and"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "AND"

    // $ANTLR start "DIV"
    public void mDIV() // throws RecognitionException [2]
    {
    		int _type = DIV;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Word form of division, kept apart from the '/' token T__47.
        	Match("div"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "DIV"

    // $ANTLR start "MOD"
    public void mMOD() // throws RecognitionException [2]
    {
    		int _type = MOD;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Lowercase 'mod', three characters.
        	Match("mod"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "MOD"

    // $ANTLR start "TRUE"
    public void mTRUE() // throws RecognitionException [2]
    {
    		int _type = TRUE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Boolean literal 'true', lowercase only.
        	Match("true"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "TRUE"

    // $ANTLR start "FALSE"
    public void mFALSE() // throws RecognitionException [2]
    {
    		int _type = FALSE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// Boolean literal 'false', five lowercase characters.
        	Match("false"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "FALSE"

    // $ANTLR start "EMPTY"
    public void mEMPTY() // throws RecognitionException [2]
    {
    		int _type = EMPTY;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        {
        	// The 'empty' literal, five lowercase characters.
        	Match("empty"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "EMPTY"

    // $ANTLR start "INT"
    public void mINT() // throws RecognitionException [2]
    {
    		// INT is one or more ASCII digits. A sign is never part of it.
    		int _type = INT;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:674:5: ( ( DIGIT )+ )
        // Expressions\\Parser\\MicroflowExpression.g:674:7: ( DIGIT )+
        {
        	// Expressions\\Parser\\MicroflowExpression.g:674:7: ( DIGIT )+
        	int cnt1 = 0;
        	// A one-or-more loop. cnt1 counts the digits taken, so an exit with none can be told
        	// apart from a normal end. For '123+' the loop takes 1, 2 and 3, sees '+', and leaves
        	// with cnt1 = 3.
        	do 
        	{
        	    // alt1 = 2 means 'stop looping'. It changes to 1 only when the next character is a
        	    // digit.
        	    int alt1 = 2;
        	    int LA1_0 = input.LA(1);
        	    
        	    // Only '0' to '9' count. Any other character, including end of input (-1), ends
        	    // the loop.
        	    if ( ((LA1_0 >= '0' && LA1_0 <= '9')) )
        	    {
        	        alt1 = 1;
        	    }
        	    
        	
        	    switch (alt1) 
        		{
        			case 1 :
        			    // Expressions\\Parser\\MicroflowExpression.g:674:7: DIGIT
        			    {
        			    	mDIGIT(); 

        			    }

        			    break;

        			default:
        			    // With at least one digit taken, the loop ends normally. With none,
        			    // EarlyExitException(1, input) reports that the one-or-more loop never
        			    // ran.
        			    if ( cnt1 >= 1 ) goto loop1;
        		            EarlyExitException eee =
        		                new EarlyExitException(1, input);
        		            throw eee;
        	    }
        	    // The count goes up only after a digit has been consumed through mDIGIT.
        	    cnt1++;
        	} while (true);
        	
        	loop1:
        		;	// Stops C# compiler whinging that label 'loop1' has no statements


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INT"

    // $ANTLR start "FLOAT"
    public void mFLOAT() // throws RecognitionException [2]
    {
    		// FLOAT has two forms: digits, a dot and optional digits, or a dot followed by at
    		// least one digit.
    		int _type = FLOAT;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:678:5: ( ( DIGIT )+ '.' ( DIGIT )* | '.' ( DIGIT )+ )
        int alt5 = 2;
        // One character of lookahead picks the form before anything is consumed.
        int LA5_0 = input.LA(1);
        
        // A digit selects the first form and a '.' the second. Any other character throws
        // NoViableAltException with nothing consumed.
        if ( ((LA5_0 >= '0' && LA5_0 <= '9')) )
        {
            alt5 = 1;
        }
        else if ( (LA5_0 == '.') )
        {
            alt5 = 2;
        }
        else 
        {
            NoViableAltException nvae_d5s0 =
                new NoViableAltException("", 5, 0, input);
        
            throw nvae_d5s0;
        }
        switch (alt5) 
        {
            case 1 :
                // Expressions\\Parser\\MicroflowExpression.g:678:7: ( DIGIT )+ '.' ( DIGIT )*
                {
                	// Expressions\\Parser\\MicroflowExpression.g:678:7: ( DIGIT )+
                	int cnt2 = 0;
                	// The integer part is one or more digits, the same loop shape as in mINT.
                	do 
                	{
                	    int alt2 = 2;
                	    int LA2_0 = input.LA(1);
                	    
                	    if ( ((LA2_0 >= '0' && LA2_0 <= '9')) )
                	    {
                	        alt2 = 1;
                	    }
                	    
                	
                	    switch (alt2) 
                		{
                			case 1 :
                			    // Expressions\\Parser\\MicroflowExpression.g:678:7: DIGIT
                			    {
                			    	mDIGIT(); 

                			    }

                			    break;

                			default:
                			    // If there is no digit at all, EarlyExitException(2, input) is
                			    // thrown. This cannot happen when the lookahead above chose this
                			    // form.
                			    if ( cnt2 >= 1 ) goto loop2;
                		            EarlyExitException eee =
                		                new EarlyExitException(2, input);
                		            throw eee;
                	    }
                	    cnt2++;
                	} while (true);
                	
                	loop2:
                		;	// Stops C# compiler whinging that label 'loop2' has no statements

                	// In this form the dot is required. For '12' with no dot, the digits are
                	// consumed and then this Match throws.
                	Match('.'); 
                	// Expressions\\Parser\\MicroflowExpression.g:678:17: ( DIGIT )*
                	do 
                	{
                	    int alt3 = 2;
                	    int LA3_0 = input.LA(1);
                	    
                	    if ( ((LA3_0 >= '0' && LA3_0 <= '9')) )
                	    {
                	        alt3 = 1;
                	    }
                	    
                	
                	    switch (alt3) 
                		{
                			case 1 :
                			    // Expressions\\Parser\\MicroflowExpression.g:678:17: DIGIT
                			    {
                			    	mDIGIT(); 

                			    }

                			    break;

                			default:
                			    // The fraction loop is zero or more, so '3.' is a complete FLOAT
                			    // whose text is the two characters '3.'.
                			    goto loop3;
                	    }
                	} while (true);
                	
                	loop3:
                		;	// Stops C# compiler whinging that label 'loop3' has no statements


                }
                break;
            // The dot-first form, for text such as '.5'.
            case 2 :
                // Expressions\\Parser\\MicroflowExpression.g:679:7: '.' ( DIGIT )+
                {
                	// The dot is taken first, then at least one digit is required.
                	Match('.'); 
                	// Expressions\\Parser\\MicroflowExpression.g:679:11: ( DIGIT )+
                	int cnt4 = 0;
                	do 
                	{
                	    int alt4 = 2;
                	    int LA4_0 = input.LA(1);
                	    
                	    if ( ((LA4_0 >= '0' && LA4_0 <= '9')) )
                	    {
                	        alt4 = 1;
                	    }
                	    
                	
                	    switch (alt4) 
                		{
                			case 1 :
                			    // Expressions\\Parser\\MicroflowExpression.g:679:11: DIGIT
                			    {
                			    	mDIGIT(); 

                			    }

                			    break;

                			default:
                			    // A lone '.' followed by a non-digit ends here with
                			    // EarlyExitException(4, input), after the dot has been consumed.
                			    if ( cnt4 >= 1 ) goto loop4;
                		            EarlyExitException eee =
                		                new EarlyExitException(4, input);
                		            throw eee;
                	    }
                	    cnt4++;
                	} while (true);
                	
                	loop4:
                		;	// Stops C# compiler whinging that label 'loop4' has no statements


                }
                break;

        }
        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "FLOAT"

    // $ANTLR start "STRING"
    public void mSTRING() // throws RecognitionException [2]
    {
    		// STRING is a single-quoted literal in which a doubled quote stands for one quote
    		// inside the text.
    		int _type = STRING;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:683:5: ( '\\'' (~ '\\'' | '\\'\\'' )* '\\'' )
        // Expressions\\Parser\\MicroflowExpression.g:683:8: '\\'' (~ '\\'' | '\\'\\'' )* '\\''
        {
        	// Opening quote. The loop below covers the body and the final Match closes it.
        	Match('\''); 
        	// Expressions\\Parser\\MicroflowExpression.g:683:13: (~ '\\'' | '\\'\\'' )*
        	do 
        	{
        	    // alt6 = 3 means 'leave the loop'. It stays 3 when neither test below picks a
        	    // branch.
        	    int alt6 = 3;
        	    int LA6_0 = input.LA(1);
        	    
        	    // A quote is inspected together with the character after it.
        	    if ( (LA6_0 == '\'') )
        	    {
        	        // Two quotes in a row are an escaped quote and stay in the body. A lone quote
        	        // leaves alt6 at 3, so the loop ends and the closing Match takes it. For
        	        // 'it''s' the body takes i, t, then the pair '' in one step, then s, and the
        	        // last quote closes the token.
        	        int LA6_1 = input.LA(2);
        	        
        	        if ( (LA6_1 == '\'') )
        	        {
        	            alt6 = 2;
        	        }
        	        
        	
        	    }
        	    else if ( ((LA6_0 >= '\u0000' && LA6_0 <= '&') || (LA6_0 >= '(' && LA6_0 <= '\uFFFF')) )
        	    {
        	        // The two ranges cover every char value except the quote (0x27), so newlines
        	        // and all other characters can appear inside a string.
        	        alt6 = 1;
        	    }
        	    
        	
        	    switch (alt6) 
        		{
        			case 1 :
        			    // Expressions\\Parser\\MicroflowExpression.g:683:15: ~ '\\''
        			    {
        			    	// The set test is made again at the moment of consuming. Recover runs
        			    	// before the exception is rethrown.
        			    	if ( (input.LA(1) >= '\u0000' && input.LA(1) <= '&') || (input.LA(1) >= '(' && input.LA(1) <= '\uFFFF') ) 
        			    	{
        			    	    input.Consume();
        			    	}
        			    	else 
        			    	{
        			    	    MismatchedSetException mse = new MismatchedSetException(null,input);
        			    	    Recover(mse);
        			    	    throw mse;
        			    	}


        			    }

        			    break;
        			case 2 :
        			    // Expressions\\Parser\\MicroflowExpression.g:684:7: '\\'\\''
        			    {
        			    	// Consumes both quotes of the escaped pair together.
        			    	Match("''"); 


        			    }

        			    break;

        			default:
        			    // The loop ends at a lone quote, or at end of input, where LA(1) is -1 and
        			    // lies outside both ranges.
        			    goto loop6;
        	    }
        	} while (true);
        	
        	loop6:
        		;	// Stops C# compiler whinging that label 'loop6' has no statements

        	// The closing quote is required. At end of input this Match throws, so text with no
        	// closing quote cannot become a STRING.
        	Match('\''); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "STRING"

    // $ANTLR start "INCOMPLETE_STRING"
    public void mINCOMPLETE_STRING() // throws RecognitionException [2]
    {
    		// The token for a quoted literal that has no closing quote.
    		int _type = INCOMPLETE_STRING;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:689:5: ( '\\'' (~ '\\'' | '\\'\\'' )* )
        // Expressions\\Parser\\MicroflowExpression.g:689:9: '\\'' (~ '\\'' | '\\'\\'' )*
        {
        	// Opening quote, as in mSTRING.
        	Match('\''); 
        	// Expressions\\Parser\\MicroflowExpression.g:689:14: (~ '\\'' | '\\'\\'' )*
        	do 
        	{
        	    // The body loop has the same two alternatives as STRING, but it tests the
        	    // non-quote set first and has no closing Match, so the token ends wherever the
        	    // loop stops. For 'abc at end of input the token is the four characters 'abc.
        	    int alt7 = 3;
        	    int LA7_0 = input.LA(1);
        	    
        	    // Any character except a quote is body text, just as in mSTRING.
        	    if ( ((LA7_0 >= '\u0000' && LA7_0 <= '&') || (LA7_0 >= '(' && LA7_0 <= '\uFFFF')) )
        	    {
        	        alt7 = 1;
        	    }
        	    else if ( (LA7_0 == '\'') )
        	    {
        	        alt7 = 2;
        	    }
        	    
        	
        	    switch (alt7) 
        		{
        			case 1 :
        			    // Expressions\\Parser\\MicroflowExpression.g:689:16: ~ '\\''
        			    {
        			    	if ( (input.LA(1) >= '\u0000' && input.LA(1) <= '&') || (input.LA(1) >= '(' && input.LA(1) <= '\uFFFF') ) 
        			    	{
        			    	    input.Consume();
        			    	}
        			    	else 
        			    	{
        			    	    MismatchedSetException mse = new MismatchedSetException(null,input);
        			    	    Recover(mse);
        			    	    throw mse;
        			    	}


        			    }

        			    break;
        			case 2 :
        			    // Expressions\\Parser\\MicroflowExpression.g:690:7: '\\'\\''
        			    {
        			    	// Here a quote is taken only as the doubled pair ''. Match("''")
        			    	// checks both characters.
        			    	Match("''"); 


        			    }

        			    break;

        			default:
        			    // End of input (-1) and any other character outside both branches end the
        			    // loop, and the token ends there.
        			    goto loop7;
        	    }
        	} while (true);
        	
        	loop7:
        		;	// Stops C# compiler whinging that label 'loop7' has no statements


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_STRING"

    // $ANTLR start "IDENTIFIER"
    public void mIDENTIFIER() // throws RecognitionException [2]
    {
    		// An identifier is a letter or underscore followed by any number of letters, digits or
    		// underscores. It is used both as a token on its own and as the building block of the
    		// name, variable, constant and runtime-token rules.
    		int _type = IDENTIFIER;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:694:5: ( LETTER_OR_UNDERSCORE ( LETTER_OR_DIGIT_OR_UNDERSCORE )* )
        // Expressions\\Parser\\MicroflowExpression.g:694:7: LETTER_OR_UNDERSCORE ( LETTER_OR_DIGIT_OR_UNDERSCORE )*
        {
        	// The first character must be an ASCII letter or underscore, so a leading digit is
        	// never part of an identifier. For '_a1' this takes '_' and the loop below takes 'a'
        	// and '1'.
        	mLETTER_OR_UNDERSCORE(); 
        	// Expressions\\Parser\\MicroflowExpression.g:694:28: ( LETTER_OR_DIGIT_OR_UNDERSCORE )*
        	do 
        	{
        	    int alt8 = 2;
        	    int LA8_0 = input.LA(1);
        	    
        	    // This set is the same as the one mLETTER_OR_DIGIT_OR_UNDERSCORE accepts, so that
        	    // helper is called only when its own test will pass. Letters outside A–Z and a–z
        	    // end the identifier.
        	    if ( ((LA8_0 >= '0' && LA8_0 <= '9') || (LA8_0 >= 'A' && LA8_0 <= 'Z') || LA8_0 == '_' || (LA8_0 >= 'a' && LA8_0 <= 'z')) )
        	    {
        	        alt8 = 1;
        	    }
        	    
        	
        	    switch (alt8) 
        		{
        			case 1 :
        			    // Expressions\\Parser\\MicroflowExpression.g:694:28: LETTER_OR_DIGIT_OR_UNDERSCORE
        			    {
        			    	mLETTER_OR_DIGIT_OR_UNDERSCORE(); 

        			    }

        			    break;

        			default:
        			    // Zero or more: a single character such as 'x' is a complete identifier.
        			    goto loop8;
        	    }
        	} while (true);
        	
        	loop8:
        		;	// Stops C# compiler whinging that label 'loop8' has no statements


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "IDENTIFIER"

    // $ANTLR start "QUALIFIED_NAME"
    public void mQUALIFIED_NAME() // throws RecognitionException [2]
    {
    		int _type = QUALIFIED_NAME;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:698:5: ( IDENTIFIER '.' IDENTIFIER )
        // Expressions\\Parser\\MicroflowExpression.g:698:8: IDENTIFIER '.' IDENTIFIER
        {
        	// Two identifiers joined by one dot, for example 'A.B'. Each part is matched directly
        	// against the characters, so a space on either side of the dot makes a later step
        	// throw.
        	mIDENTIFIER(); 
        	// Exactly one dot. A second segment after another dot belongs to ENUMERATION_VALUE,
        	// not to this rule.
        	Match('.'); 
        	mIDENTIFIER(); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "QUALIFIED_NAME"

    // $ANTLR start "INCOMPLETE_QUALIFIED_NAME"
    public void mINCOMPLETE_QUALIFIED_NAME() // throws RecognitionException [2]
    {
    		int _type = INCOMPLETE_QUALIFIED_NAME;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:704:5: ( IDENTIFIER '.' )
        // Expressions\\Parser\\MicroflowExpression.g:704:8: IDENTIFIER '.'
        {
        	// An identifier together with its trailing dot and nothing after it, for example 'A.'.
        	// This gives a name that stops at the dot a token of its own.
        	mIDENTIFIER(); 
        	Match('.'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_QUALIFIED_NAME"

    // $ANTLR start "ENUMERATION_VALUE"
    public void mENUMERATION_VALUE() // throws RecognitionException [2]
    {
    		int _type = ENUMERATION_VALUE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:709:5: ( IDENTIFIER '.' IDENTIFIER '.' IDENTIFIER )
        // Expressions\\Parser\\MicroflowExpression.g:709:8: IDENTIFIER '.' IDENTIFIER '.' IDENTIFIER
        {
        	// Exactly three identifiers and two dots, for example 'A.B.C'. Text after the third
        	// identifier is left for following tokens.
        	mIDENTIFIER(); 
        	Match('.'); 
        	mIDENTIFIER(); 
        	Match('.'); 
        	mIDENTIFIER(); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "ENUMERATION_VALUE"

    // $ANTLR start "INCOMPLETE_ENUMERATION_VALUE"
    public void mINCOMPLETE_ENUMERATION_VALUE() // throws RecognitionException [2]
    {
    		int _type = INCOMPLETE_ENUMERATION_VALUE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:717:5: ( IDENTIFIER '.' IDENTIFIER '.' )
        // Expressions\\Parser\\MicroflowExpression.g:717:8: IDENTIFIER '.' IDENTIFIER '.'
        {
        	// The 'A.B.' prefix of an ENUMERATION_VALUE, ending in its second dot.
        	mIDENTIFIER(); 
        	Match('.'); 
        	mIDENTIFIER(); 
        	Match('.'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_ENUMERATION_VALUE"

    // $ANTLR start "VARIABLE"
    public void mVARIABLE() // throws RecognitionException [2]
    {
    		int _type = VARIABLE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:722:5: ( '$' IDENTIFIER )
        // Expressions\\Parser\\MicroflowExpression.g:722:7: '$' IDENTIFIER
        {
        	// The '$' must be followed directly by an identifier, as in '$x1'. For '$ x' the space
        	// makes mIDENTIFIER throw.
        	Match('$'); 
        	mIDENTIFIER(); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "VARIABLE"

    // $ANTLR start "INCOMPLETE_VARIABLE"
    public void mINCOMPLETE_VARIABLE() // throws RecognitionException [2]
    {
    		int _type = INCOMPLETE_VARIABLE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:726:5: ( '$' )
        // Expressions\\Parser\\MicroflowExpression.g:726:7: '$'
        {
        	// Only the '$' itself. Whatever follows starts a new token.
        	Match('$'); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_VARIABLE"

    // $ANTLR start "CONSTANT"
    public void mCONSTANT() // throws RecognitionException [2]
    {
    		int _type = CONSTANT;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:730:5: ( '@' IDENTIFIER '.' IDENTIFIER )
        // Expressions\\Parser\\MicroflowExpression.g:730:7: '@' IDENTIFIER '.' IDENTIFIER
        {
        	// '@' followed by a two-part qualified name, for example '@A.B'. Both parts and the
        	// dot are required.
        	Match('@'); 
        	mIDENTIFIER(); 
        	Match('.'); 
        	mIDENTIFIER(); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "CONSTANT"

    // $ANTLR start "INCOMPLETE_CONSTANT"
    public void mINCOMPLETE_CONSTANT() // throws RecognitionException [2]
    {
    		int _type = INCOMPLETE_CONSTANT;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:736:5: ( '@' ( IDENTIFIER ( '.' )? )? )
        // Expressions\\Parser\\MicroflowExpression.g:736:7: '@' ( IDENTIFIER ( '.' )? )?
        {
        	// Accepts '@', '@A' and '@A.'. Each optional part is tried only when the next
        	// character can start it, so no branch here throws on a missing part.
        	Match('@'); 
        	// Expressions\\Parser\\MicroflowExpression.g:736:11: ( IDENTIFIER ( '.' )? )?
        	int alt10 = 2;
        	int LA10_0 = input.LA(1);
        	
        	// The test is the identifier start set. For '@1' the token stops after the '@'.
        	if ( ((LA10_0 >= 'A' && LA10_0 <= 'Z') || LA10_0 == '_' || (LA10_0 >= 'a' && LA10_0 <= 'z')) )
        	{
        	    alt10 = 1;
        	}
        	switch (alt10) 
        	{
        	    case 1 :
        	        // Expressions\\Parser\\MicroflowExpression.g:736:13: IDENTIFIER ( '.' )?
        	        {
        	        	mIDENTIFIER(); 
        	        	// Expressions\\Parser\\MicroflowExpression.g:736:24: ( '.' )?
        	        	int alt9 = 2;
        	        	int LA9_0 = input.LA(1);
        	        	
        	        	// The dot is taken only if it comes right after the identifier.
        	        	if ( (LA9_0 == '.') )
        	        	{
        	        	    alt9 = 1;
        	        	}
        	        	switch (alt9) 
        	        	{
        	        	    case 1 :
        	        	        // Expressions\\Parser\\MicroflowExpression.g:736:24: '.'
        	        	        {
        	        	        	Match('.'); 

        	        	        }
        	        	        break;
        	        	
        	        	}


        	        }
        	        break;
        	
        	}


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_CONSTANT"

    // $ANTLR start "RUNTIME_TOKEN"
    public void mRUNTIME_TOKEN() // throws RecognitionException [2]
    {
    		int _type = RUNTIME_TOKEN;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:743:5: ( '[%' IDENTIFIER '%]' )
        // Expressions\\Parser\\MicroflowExpression.g:743:7: '[%' IDENTIFIER '%]'
        {
        	// '[%' then an identifier then '%]', for example '[%x%]'. Both delimiters are
        	// two-character Matches, so '[%x]' fails at the closing pair.
        	Match("[%"); 

        	mIDENTIFIER(); 
        	Match("%]"); 


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "RUNTIME_TOKEN"

    // $ANTLR start "INCOMPLETE_RUNTIME_TOKEN"
    public void mINCOMPLETE_RUNTIME_TOKEN() // throws RecognitionException [2]
    {
    		int _type = INCOMPLETE_RUNTIME_TOKEN;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:747:5: ( '[' ( '%' ( IDENTIFIER ( '%' )? )? )? )
        // Expressions\\Parser\\MicroflowExpression.g:747:7: '[' ( '%' ( IDENTIFIER ( '%' )? )? )?
        {
        	// Accepts '[', '[%', '[%x' and '[%x%'. Each later piece is attempted only when its
        	// first character is present.
        	Match('['); 
        	// Expressions\\Parser\\MicroflowExpression.g:747:11: ( '%' ( IDENTIFIER ( '%' )? )? )?
        	int alt13 = 2;
        	int LA13_0 = input.LA(1);
        	
        	// Without a following '%', the token is just '['.
        	if ( (LA13_0 == '%') )
        	{
        	    alt13 = 1;
        	}
        	switch (alt13) 
        	{
        	    case 1 :
        	        // Expressions\\Parser\\MicroflowExpression.g:747:13: '%' ( IDENTIFIER ( '%' )? )?
        	        {
        	        	Match('%'); 
        	        	// Expressions\\Parser\\MicroflowExpression.g:747:17: ( IDENTIFIER ( '%' )? )?
        	        	int alt12 = 2;
        	        	int LA12_0 = input.LA(1);
        	        	
        	        	// After '[%' an identifier is optional and starts only at a letter or
        	        	// underscore.
        	        	if ( ((LA12_0 >= 'A' && LA12_0 <= 'Z') || LA12_0 == '_' || (LA12_0 >= 'a' && LA12_0 <= 'z')) )
        	        	{
        	        	    alt12 = 1;
        	        	}
        	        	switch (alt12) 
        	        	{
        	        	    case 1 :
        	        	        // Expressions\\Parser\\MicroflowExpression.g:747:19: IDENTIFIER ( '%' )?
        	        	        {
        	        	        	mIDENTIFIER(); 
        	        	        	// Expressions\\Parser\\MicroflowExpression.g:747:30: ( '%' )?
        	        	        	int alt11 = 2;
        	        	        	int LA11_0 = input.LA(1);
        	        	        	
        	        	        	// A trailing single '%' is taken when present. The closing ']'
        	        	        	// is never consumed by this rule.
        	        	        	if ( (LA11_0 == '%') )
        	        	        	{
        	        	        	    alt11 = 1;
        	        	        	}
        	        	        	switch (alt11) 
        	        	        	{
        	        	        	    case 1 :
        	        	        	        // Expressions\\Parser\\MicroflowExpression.g:747:30: '%'
        	        	        	        {
        	        	        	        	Match('%'); 

        	        	        	        }
        	        	        	        break;
        	        	        	
        	        	        	}


        	        	        }
        	        	        break;
        	        	
        	        	}


        	        }
        	        break;
        	
        	}


        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "INCOMPLETE_RUNTIME_TOKEN"

    // $ANTLR start "WHITESPACE"
    public void mWHITESPACE() // throws RecognitionException [2]
    {
    		// A run of whitespace characters becomes a single token.
    		int _type = WHITESPACE;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:752:5: ( ( '\\t' | '\\r' | '\\n' | ' ' )+ )
        // Expressions\\Parser\\MicroflowExpression.g:752:9: ( '\\t' | '\\r' | '\\n' | ' ' )+
        {
        	// Expressions\\Parser\\MicroflowExpression.g:752:9: ( '\\t' | '\\r' | '\\n' | ' ' )+
        	int cnt14 = 0;
        	do 
        	{
        	    int alt14 = 2;
        	    int LA14_0 = input.LA(1);
        	    
        	    // Tab (9), newline (10), carriage return (13) and space are the only characters
        	    // accepted. Other control characters and Unicode spaces are not part of this set.
        	    if ( ((LA14_0 >= '\t' && LA14_0 <= '\n') || LA14_0 == '\r' || LA14_0 == ' ') )
        	    {
        	        alt14 = 1;
        	    }
        	    
        	
        	    switch (alt14) 
        		{
        			case 1 :
        			    {
        			    	if ( (input.LA(1) >= '\t' && input.LA(1) <= '\n') || input.LA(1) == '\r' || input.LA(1) == ' ' ) 
        			    	{
        			    	    input.Consume();
        			    	}
        			    	else 
        			    	{
        			    	    MismatchedSetException mse = new MismatchedSetException(null,input);
        			    	    Recover(mse);
        			    	    throw mse;
        			    	}


        			    }

        			    break;

        			default:
        			    // A run of any length gives one token. With zero characters the loop
        			    // throws EarlyExitException(14, input).
        			    if ( cnt14 >= 1 ) goto loop14;
        		            EarlyExitException eee =
        		                new EarlyExitException(14, input);
        		            throw eee;
        	    }
        	    cnt14++;
        	} while (true);
        	
        	loop14:
        		;	// Stops C# compiler whinging that label 'loop14' has no statements

        	 // The channel changes to HIDDEN after the loop and before the state writes below.
        	 // This keeps the token in the stream while a default-channel parser skips it.
        	 _channel=HIDDEN; 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "WHITESPACE"

    // $ANTLR start "WILDCARD"
    public void mWILDCARD() // throws RecognitionException [2]
    {
    		// The catch-all rule for a single character.
    		int _type = WILDCARD;
    		int _channel = DEFAULT_TOKEN_CHANNEL;
        
    	
        // Expressions\\Parser\\MicroflowExpression.g:757:5: ( . )
        // Expressions\\Parser\\MicroflowExpression.g:757:7: .
        {
        	// MatchAny consumes exactly one character of any value, so mTokens can give a token
        	// type to input that no other alternative takes, one character at a time.
        	MatchAny(); 

        }

        this.state.type = _type;
        this.state.channel = _channel;
    }
    // $ANTLR end "WILDCARD"

    // $ANTLR start "DIGIT"
    public void mDIGIT() // throws RecognitionException [2]
    {
        // Expressions\\Parser\\MicroflowExpression.g:761:5: ( '0' .. '9' )
        // Expressions\\Parser\\MicroflowExpression.g:761:9: '0' .. '9'
        {
        	// A helper that consumes one character in '0'..'9' and throws otherwise. It never sets
        	// state.type, so the type of the calling rule stays in force. It is not one of the
        	// alternatives in mTokens.
        	MatchRange('0','9'); 

        }


    }
    // $ANTLR end "DIGIT"

    // $ANTLR start "LETTER_OR_UNDERSCORE"
    public void mLETTER_OR_UNDERSCORE() // throws RecognitionException [2]
    {
        // Expressions\\Parser\\MicroflowExpression.g:765:5: ( 'a' .. 'z' | 'A' .. 'Z' | '_' )
        {
        	// A helper for the first character of an identifier: ASCII letters or underscore. It
        	// leaves the token type to its caller.
        	if ( (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') ) 
        	{
        	    input.Consume();
        	}
        	else 
        	{
        	    MismatchedSetException mse = new MismatchedSetException(null,input);
        	    Recover(mse);
        	    throw mse;}


        }


    }
    // $ANTLR end "LETTER_OR_UNDERSCORE"

    // $ANTLR start "LETTER_OR_DIGIT_OR_UNDERSCORE"
    public void mLETTER_OR_DIGIT_OR_UNDERSCORE() // throws RecognitionException [2]
    {
        // Expressions\\Parser\\MicroflowExpression.g:769:5: ( 'a' .. 'z' | 'A' .. 'Z' | '0' .. '9' | '_' )
        {
        	// A helper for the later characters of an identifier: the start set plus ASCII digits.
        	// Like the other helpers, it only consumes input.
        	if ( (input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z') ) 
        	{
        	    input.Consume();
        	}
        	else 
        	{
        	    MismatchedSetException mse = new MismatchedSetException(null,input);
        	    Recover(mse);
        	    throw mse;}


        }


    }
    // $ANTLR end "LETTER_OR_DIGIT_OR_UNDERSCORE"

    override public void mTokens() // throws RecognitionException 
    {
    	// The starting 41 is replaced at once. The value PredictToken returns, 1 to 41, selects a
    	// rule in the order given by DFA15.Description.
    	int alt15 = 41;
    	// The choice among overlapping rules, such as '<' against '<=', a keyword against an
    	// identifier, or STRING against INCOMPLETE_STRING, comes from this prediction and not from
    	// the rule methods.
    	alt15 = PredictToken();
    	switch (alt15) 
    	{
    	    // Cases 1 to 14 are the operator and punctuation rules, T__34 to T__47 in numeric
    	    // order.
    	    case 1 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:10: T__34
    	        {
    	        	mT__34(); 

    	        }
    	        break;
    	    case 2 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:16: T__35
    	        {
    	        	mT__35(); 

    	        }
    	        break;
    	    case 3 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:22: T__36
    	        {
    	        	mT__36(); 

    	        }
    	        break;
    	    case 4 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:28: T__37
    	        {
    	        	mT__37(); 

    	        }
    	        break;
    	    case 5 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:34: T__38
    	        {
    	        	mT__38(); 

    	        }
    	        break;
    	    case 6 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:40: T__39
    	        {
    	        	mT__39(); 

    	        }
    	        break;
    	    case 7 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:46: T__40
    	        {
    	        	mT__40(); 

    	        }
    	        break;
    	    case 8 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:52: T__41
    	        {
    	        	mT__41(); 

    	        }
    	        break;
    	    case 9 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:58: T__42
    	        {
    	        	mT__42(); 

    	        }
    	        break;
    	    case 10 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:64: T__43
    	        {
    	        	mT__43(); 

    	        }
    	        break;
    	    case 11 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:70: T__44
    	        {
    	        	mT__44(); 

    	        }
    	        break;
    	    case 12 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:76: T__45
    	        {
    	        	mT__45(); 

    	        }
    	        break;
    	    case 13 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:82: T__46
    	        {
    	        	mT__46(); 

    	        }
    	        break;
    	    case 14 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:88: T__47
    	        {
    	        	mT__47(); 

    	        }
    	        break;
    	    // Cases 15 to 24 are the lowercase keywords and the literal words true, false and
    	    // empty.
    	    case 15 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:94: IF
    	        {
    	        	mIF(); 

    	        }
    	        break;
    	    case 16 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:97: THEN
    	        {
    	        	mTHEN(); 

    	        }
    	        break;
    	    case 17 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:102: ELSE
    	        {
    	        	mELSE(); 

    	        }
    	        break;
    	    case 18 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:107: OR
    	        {
    	        	mOR(); 

    	        }
    	        break;
    	    case 19 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:110: AND
    	        {
    	        	mAND(); 

    	        }
    	        break;
    	    case 20 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:114: DIV
    	        {
    	        	mDIV(); 

    	        }
    	        break;
    	    case 21 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:118: MOD
    	        {
    	        	mMOD(); 

    	        }
    	        break;
    	    case 22 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:122: TRUE
    	        {
    	        	mTRUE(); 

    	        }
    	        break;
    	    case 23 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:127: FALSE
    	        {
    	        	mFALSE(); 

    	        }
    	        break;
    	    case 24 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:133: EMPTY
    	        {
    	        	mEMPTY(); 

    	        }
    	        break;
    	    // Cases 25 to 28 are the numeric and quoted-string literals, complete and
    	    // unterminated.
    	    case 25 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:139: INT
    	        {
    	        	mINT(); 

    	        }
    	        break;
    	    case 26 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:143: FLOAT
    	        {
    	        	mFLOAT(); 

    	        }
    	        break;
    	    case 27 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:149: STRING
    	        {
    	        	mSTRING(); 

    	        }
    	        break;
    	    case 28 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:156: INCOMPLETE_STRING
    	        {
    	        	mINCOMPLETE_STRING(); 

    	        }
    	        break;
    	    // Cases 29 to 33 are plain identifiers and dotted names with their incomplete forms.
    	    case 29 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:174: IDENTIFIER
    	        {
    	        	mIDENTIFIER(); 

    	        }
    	        break;
    	    case 30 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:185: QUALIFIED_NAME
    	        {
    	        	mQUALIFIED_NAME(); 

    	        }
    	        break;
    	    case 31 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:201: INCOMPLETE_QUALIFIED_NAME
    	        {
    	        	mINCOMPLETE_QUALIFIED_NAME(); 

    	        }
    	        break;
    	    case 32 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:227: ENUMERATION_VALUE
    	        {
    	        	mENUMERATION_VALUE(); 

    	        }
    	        break;
    	    case 33 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:245: INCOMPLETE_ENUMERATION_VALUE
    	        {
    	        	mINCOMPLETE_ENUMERATION_VALUE(); 

    	        }
    	        break;
    	    // Cases 34 to 39 are the '$', '@' and '[%' forms, each paired with its incomplete
    	    // variant.
    	    case 34 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:274: VARIABLE
    	        {
    	        	mVARIABLE(); 

    	        }
    	        break;
    	    case 35 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:283: INCOMPLETE_VARIABLE
    	        {
    	        	mINCOMPLETE_VARIABLE(); 

    	        }
    	        break;
    	    case 36 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:303: CONSTANT
    	        {
    	        	mCONSTANT(); 

    	        }
    	        break;
    	    case 37 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:312: INCOMPLETE_CONSTANT
    	        {
    	        	mINCOMPLETE_CONSTANT(); 

    	        }
    	        break;
    	    case 38 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:332: RUNTIME_TOKEN
    	        {
    	        	mRUNTIME_TOKEN(); 

    	        }
    	        break;
    	    case 39 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:346: INCOMPLETE_RUNTIME_TOKEN
    	        {
    	        	mINCOMPLETE_RUNTIME_TOKEN(); 

    	        }
    	        break;
    	    // Whitespace is emitted like any other token, but on the hidden channel.
    	    case 40 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:371: WHITESPACE
    	        {
    	        	mWHITESPACE(); 

    	        }
    	        break;
    	    // The last alternative takes any single remaining character.
    	    case 41 :
    	        // Expressions\\Parser\\MicroflowExpression.g:1:382: WILDCARD
    	        {
    	        	mWILDCARD(); 

    	        }
    	        break;
    	
    	}
    
    }

    /// <summary>
    /// The decision object for alternative 15, the choice among the 41 token rules. Each lexer
    /// instance gets its own.
    /// </summary>
    protected DFA15 dfa15;

	/// <summary>
	/// Called by the constructors. It binds the special-transition callback of this instance to the
	/// DFA.
	/// </summary>
	private void InitializeCyclicDFAs()
	{
    	// DFA15_SpecialStateTransition is an instance method, so the DFA calls back into this
    	// lexer and reads from the stream passed to that callback.
    	this.dfa15 = new DFA15(this, DFA15_SpecialStateTransition);
	}

    /// <summary>
    /// Encoded DFA15 tables. They are unpacked by the static fields below and read by the DFA base
    /// class, not by code in this class.
    /// </summary>
    const string DFA15_eotS =
        "\x1\uffff"+
        "\x28\uffff";
    const string DFA15_eofS =
        "\x6f\uffff";
    const string DFA15_minS =
        "";
    const string DFA15_maxS =
        "";
    const string DFA15_acceptS =
        "";
    const string DFA15_specialS =
        "";
    /// <summary>
    /// Encoded transition rows, one per DFA state, each unpacked separately by Array.ConvertAll
    /// below.
    /// </summary>
    static readonly string[] DFA15_transitionS = {
			"",
			"",
			"\u0001\u001F",
			"\u0001 ",
			"\u0001\"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\n;",
			"'<\u0001=\uFFD8<",
			"",
			"",
			"",
			"\u0001C",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"'<\u0001=\uFFD8<",
			"\u0001R",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"'<\u0001=\uFFD8<",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"\u0001l",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			"",
			""
			};

    /// <summary>
    /// Static readonly, so each string is unpacked once per type and the arrays are shared by the
    /// DFA15 of every lexer instance.
    /// </summary>
    static readonly short[] DFA15_eot = DFA.UnpackEncodedString(DFA15_eotS);
    static readonly short[] DFA15_eof = DFA.UnpackEncodedString(DFA15_eofS);
    static readonly char[] DFA15_min = DFA.UnpackEncodedStringToUnsignedChars(DFA15_minS);
    static readonly char[] DFA15_max = DFA.UnpackEncodedStringToUnsignedChars(DFA15_maxS);
    static readonly short[] DFA15_accept = DFA.UnpackEncodedString(DFA15_acceptS);
    static readonly short[] DFA15_special = DFA.UnpackEncodedString(DFA15_specialS);
    /// <summary>
    /// Converts every encoded row into a short[] with the same DFA.UnpackEncodedString used for the
    /// single tables.
    /// </summary>
    static readonly short[][] DFA15_transition = System.Array.ConvertAll(DFA15_transitionS, DFA.UnpackEncodedString);

    /// <summary>
    /// Attaches the unpacked static arrays to the fields of the DFA base class and supplies the
    /// text used in its error messages.
    /// </summary>
    protected class DFA15 : DFA
    {
        public DFA15(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
            : base(specialStateTransition)
        {
            this.recognizer = recognizer;
            // The decision number matches the '15' in NoViableAltException(dfa.Description, 15,
            // ...) below and in the nvae15 name.
            this.decisionNumber = 15;
            this.eot = DFA15_eot;
            this.eof = DFA15_eof;
            this.min = DFA15_min;
            this.max = DFA15_max;
            this.accept = DFA15_accept;
            this.special = DFA15_special;
            this.transition = DFA15_transition;
        }

        /// <summary>
        /// Lists the 41 alternatives in the same order as the case numbers in mTokens. It also
        /// serves as the message in prediction errors.
        /// </summary>
        override public string Description
        {
            get { return "1:1: Tokens : ( T__34 | T__35 | T__36 | T__37 | T__38 | T__39 | T__40 | T__41 | T__42 | T__43 | T__44 | T__45 | T__46 | T__47 | IF | THEN | ELSE | OR | AND | DIV | MOD | TRUE | FALSE | EMPTY | INT | FLOAT | STRING | INCOMPLETE_STRING | IDENTIFIER | QUALIFIED_NAME | INCOMPLETE_QUALIFIED_NAME | ENUMERATION_VALUE | INCOMPLETE_ENUMERATION_VALUE | VARIABLE | INCOMPLETE_VARIABLE | CONSTANT | INCOMPLETE_CONSTANT | RUNTIME_TOKEN | INCOMPLETE_RUNTIME_TOKEN | WHITESPACE | WILDCARD );"; }
        }
    }
    

 
	#region DFA
 	/// <summary>
 	/// Called by the DFA for states whose next step is computed here rather than read from the
 	/// tables. It receives a special-state number s and the stream, and returns the next DFA state.
 	/// </summary>
 	protected internal int DFA15_SpecialStateTransition(DFA dfa, int s, IIntStream _input) //throws NoViableAltException
		{
			IIntStream input = _input;
		// The incoming number is kept because s is overwritten below, and the exception at the end
		// reports the state that was entered.
		int _s = s;
		switch ( s )
        {
               	// A three-way split on the next character: any non-quote goes to 60, a quote goes
               	// to 61, and everything else goes to 62. Since the two ranges cover every char
               	// except the quote, only a negative value such as end of input (-1) reaches 62.
               	case 0 : 
                   	int LA15_59 = input.LA(1);
                   	
                   	 
                   	s = -1;
                   	if ( ((LA15_59 >= '\u0000' && LA15_59 <= '&') || (LA15_59 >= '(' && LA15_59 <= '\uFFFF')) ) { s = 60; }
                   	
                   	else if ( (LA15_59 == '\'') ) { s = 61; }
                   	
                   	else s = 62;
                   	
                   	// The final else always sets s, so this case always returns and never reaches
                   	// the error below.
                   	if ( s >= 0 ) return s;
                   	break;
               	
               	// Dispatches on the first character of a token. Letters that begin a keyword (i,
               	// t, e, o, a, d, m, f) get states of their own, while the other ASCII letters and
               	// underscore share state 24. Digits go to 21, '.' to 22, the quote to 23,
               	// whitespace to 28, and the listed leftover ranges to 29.
               	case 1 : 
                   	int LA15_58 = input.LA(1);
                   	
                   	 
                   	s = -1;
                   	if ( LA15_58 == '=' ) { s = 1; }
                   	
                   	else if ( LA15_58 == '!' ) { s = 2; }
                   	
                   	else if ( LA15_58 == '<' ) { s = 3; }
                   	
                   	else if ( LA15_58 == '>' ) { s = 4; }
                   	
                   	else if ( LA15_58 == '+' ) { s = 5; }
                   	
                   	else if ( LA15_58 == '-' ) { s = 6; }
                   	
                   	else if ( LA15_58 == '*' ) { s = 7; }
                   	
                   	else if ( LA15_58 == ':' ) { s = 8; }
                   	
                   	else if ( LA15_58 == '(' ) { s = 9; }
                   	
                   	else if ( LA15_58 == ')' ) { s = 10; }
                   	
                   	else if ( LA15_58 == ',' ) { s = 11; }
                   	
                   	else if ( LA15_58 == '/' ) { s = 12; }
                   	
                   	else if ( LA15_58 == 'i' ) { s = 13; }
                   	
                   	else if ( LA15_58 == 't' ) { s = 14; }
                   	
                   	else if ( LA15_58 == 'e' ) { s = 15; }
                   	
                   	else if ( LA15_58 == 'o' ) { s = 16; }
                   	
                   	else if ( LA15_58 == 'a' ) { s = 17; }
                   	
                   	else if ( LA15_58 == 'd' ) { s = 18; }
                   	
                   	else if ( LA15_58 == 'm' ) { s = 19; }
                   	
                   	else if ( LA15_58 == 'f' ) { s = 20; }
                   	
                   	else if ( ((LA15_58 >= '0' && LA15_58 <= '9')) ) { s = 21; }
                   	
                   	else if ( LA15_58 == '.' ) { s = 22; }
                   	
                   	else if ( LA15_58 == '\'' ) { s = 23; }
                   	
                   	else if ( ((LA15_58 >= 'A' && LA15_58 <= 'Z') || LA15_58 == '_' || (LA15_58 >= 'b' && LA15_58 <= 'c') || (LA15_58 >= 'g' && LA15_58 <= 'h') || (LA15_58 >= 'j' && LA15_58 <= 'l') || LA15_58 == 'n' || (LA15_58 >= 'p' && LA15_58 <= 's') || (LA15_58 >= 'u' && LA15_58 <= 'z')) ) { s = 24; }
                   	
                   	else if ( LA15_58 == '$' ) { s = 25; }
                   	
                   	else if ( LA15_58 == '@' ) { s = 26; }
                   	
                   	else if ( LA15_58 == '[' ) { s = 27; }
                   	
                   	else if ( ((LA15_58 >= '\t' && LA15_58 <= '\n') || LA15_58 == '\r' || LA15_58 == ' ') ) { s = 28; }
                   	
                   	else if ( ((LA15_58 >= '\u0000' && LA15_58 <= '\b') || (LA15_58 >= '\u000B' && LA15_58 <= '\f') || (LA15_58 >= '\u000E' && LA15_58 <= '\u001F') || (LA15_58 >= '\"' && LA15_58 <= '#') || (LA15_58 >= '%' && LA15_58 <= '&') || LA15_58 == ';' || LA15_58 == '?' || (LA15_58 >= '\\' && LA15_58 <= '^') || LA15_58 == '`' || (LA15_58 >= '{' && LA15_58 <= '\uFFFF')) ) { s = 29; }
                   	
                   	 
                   	// There is no final else here. A value that matches none of the tests, such as
                   	// -1 at end of input, leaves s at -1 and falls through to
                   	// NoViableAltException.
                   	if ( s >= 0 ) return s;
                   	break;
               	
               	// The same three-way split as case 0, with the quote tested first. The result is
               	// the same for every input value.
               	case 2 : 
                   	int LA15_60 = input.LA(1);
                   	
                   	 
                   	s = -1;
                   	if ( LA15_60 == '\'' ) { s = 61; }
                   	
                   	else if ( ((LA15_60 >= '\u0000' && LA15_60 <= '&') || (LA15_60 >= '(' && LA15_60 <= '\uFFFF')) ) { s = 60; }
                   	
                   	else s = 62;
                   	
                   	if ( s >= 0 ) return s;
                   	break;
               	
               	// The same split again. A second quote leads back to state 61, so a run of quotes
               	// keeps returning 61.
               	case 3 : 
                   	int LA15_61 = input.LA(1);
                   	
                   	 
                   	s = -1;
                   	if ( LA15_61 == '\'' ) { s = 61; }
                   	
                   	else if ( ((LA15_61 >= '\u0000' && LA15_61 <= '&') || (LA15_61 >= '(' && LA15_61 <= '\uFFFF')) ) { s = 60; }
                   	
                   	else s = 62;
                   	
                   	if ( s >= 0 ) return s;
                   	break;
        }
		// Reached only when a case leaves s negative or when s is not 0 to 3. The exception
		// records the description, decision 15, the state entered and the stream.
		NoViableAltException nvae15 =
		    new NoViableAltException(dfa.Description, 15, _s, input);
		// The DFA's error hook sees the exception before it is thrown to the caller of the
		// prediction.
		dfa.Error(nvae15);
		throw nvae15;
	}
	#endregion 

}
}
