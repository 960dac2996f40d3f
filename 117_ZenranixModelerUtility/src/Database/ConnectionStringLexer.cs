using Antlr.Runtime;

namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// The lexer of the connection-string grammar, whose generated code (and grammar) is not in the
    /// tree: the smallest working form of it for what ConnectionInfo writes. A connection string is
    /// "key=value;" pairs; a value holding a quote, '=' or ';' is written in double quotes with its
    /// double quotes doubled. Tokens: '=', ';', a double-quoted value, and the text between them.
    /// </summary>
    public class ConnectionStringLexer : Lexer
    {
        public const int EOF = -1;
        public const int EQUALS = 4;
        public const int SEMICOLON = 5;
        public const int QUOTED = 6;
        public const int TEXT = 7;

        public ConnectionStringLexer()
        {
        }

        public ConnectionStringLexer(ICharStream input)
            : this(input, new RecognizerSharedState())
        {
        }

        public ConnectionStringLexer(ICharStream input, RecognizerSharedState state)
            : base(input, state)
        {
        }

        public override string GrammarFileName => "ConnectionString.g";

        public override void mTokens()
        {
            int c = input.LA(1);
            if (c == '=')
            {
                input.Consume();
                state.type = EQUALS;
            }
            else if (c == ';')
            {
                input.Consume();
                state.type = SEMICOLON;
            }
            else if (c == '"')
            {
                input.Consume();
                while (true)
                {
                    int d = input.LA(1);
                    if (d == CharStreamConstants.EndOfFile)
                        throw new MismatchedTokenException('"', input);
                    input.Consume();
                    if (d == '"')
                    {
                        if (input.LA(1) != '"')
                            break;
                        input.Consume();
                    }
                }
                state.type = QUOTED;
            }
            else
            {
                while (input.LA(1) != CharStreamConstants.EndOfFile && input.LA(1) != '=' && input.LA(1) != ';' && input.LA(1) != '"')
                    input.Consume();
                state.type = TEXT;
            }
        }
    }
}
