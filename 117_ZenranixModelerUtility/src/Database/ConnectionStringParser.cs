using System.Collections;
using System.Text;
using Antlr.Runtime;

namespace Zenranix.Modeler.Utility.Database
{
    /// <summary>
    /// The parser of the connection-string grammar, whose generated code (and grammar) is not in the
    /// tree: the smallest working form of its one rule. connectionString gives the key/value pairs
    /// of "key=value;" text, keys and unquoted values trimmed, quoted values with the quotes taken
    /// off and doubled quotes made single. An empty pair (";;") is skipped; a key without '=' is a
    /// recognition error.
    /// </summary>
    public class ConnectionStringParser : Parser
    {
        public ConnectionStringParser(ITokenStream input)
            : this(input, new RecognizerSharedState())
        {
        }

        public ConnectionStringParser(ITokenStream input, RecognizerSharedState state)
            : base(input, state)
        {
        }

        public override string GrammarFileName => "ConnectionString.g";

        public Hashtable connectionString()
        {
            var table = new Hashtable();
            while (input.LA(1) != TokenTypes.EndOfFile)
            {
                if (input.LA(1) == ConnectionStringLexer.SEMICOLON)
                {
                    input.Consume();
                    continue;
                }
                string key = Text().Trim();
                if (input.LA(1) != ConnectionStringLexer.EQUALS)
                    throw new MismatchedTokenException(ConnectionStringLexer.EQUALS, input);
                input.Consume();
                string value;
                if (input.LA(1) == ConnectionStringLexer.QUOTED)
                {
                    string quoted = input.LT(1).Text;
                    input.Consume();
                    value = quoted.Substring(1, quoted.Length - 2).Replace("\"\"", "\"");
                }
                else
                {
                    value = Text().Trim();
                }
                table[key] = value;
                if (input.LA(1) != TokenTypes.EndOfFile && input.LA(1) != ConnectionStringLexer.SEMICOLON)
                    throw new MismatchedTokenException(ConnectionStringLexer.SEMICOLON, input);
            }
            return table;
        }

        private string Text()
        {
            var text = new StringBuilder();
            while (input.LA(1) == ConnectionStringLexer.TEXT)
            {
                text.Append(input.LT(1).Text);
                input.Consume();
            }
            return text.ToString();
        }
    }
}
