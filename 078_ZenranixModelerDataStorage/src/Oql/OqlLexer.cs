/*
 * Splits OQL query text into tokens for the ANTLR runtime. Each call to mTokens looks at the next
 * character, picks the token kind from it, consumes the whole token and records its type and
 * channel in the shared recognizer state. The base Lexer then builds the token from that state and
 * the consumed text. Words become keywords or identifiers, digits become natural or real numbers,
 * quotes become string literals or quoted identifiers, '$' starts a variable, and anything else
 * must be a one- or two-character operator.
 */
using System.Collections.Generic;
using Antlr.Runtime;

namespace Zenranix.Modeler.DataStorage.Oql
{
    /// <summary>
    /// The lexer of the OQL grammar (Oql.g). Its generated code is not in the tree and neither is the
    /// grammar, so this is the smallest working form of what it did for the tokens OqlParser reads:
    /// the token types are those of OqlParser; keywords are matched on the upper-cased characters
    /// that CaseInsensitiveStringStream gives, while token text keeps the original case. The
    /// arithmetic operators are those BinaryExpr takes (':' divides, '%' is the modulo, '^' the
    /// power). Whitespace goes to the hidden channel. Text that ends inside a string, quoted name,
    /// number or variable gives the INCOMPLETE_ token of that kind, which the parser does not accept.
    /// </summary>
    public class OqlLexer : Lexer
    {
        /// <summary>
        /// The parser compares token types by number, so changing any value here without changing
        /// OqlParser breaks parsing; numbering starts at 4, above the types the ANTLR runtime keeps
        /// for itself.
        /// </summary>
        public const int EOF = -1;
        public const int SEMICOLON = 4;
        public const int UNION = 5;
        public const int ALL = 6;
        public const int SELECT = 7;
        public const int DISTINCT = 8;
        public const int ASTERISK = 9;
        public const int COMMA = 10;
        public const int AS = 11;
        public const int IDENTIFIER = 12;
        public const int FROM = 13;
        public const int LPAREN = 14;
        public const int RPAREN = 15;
        public const int QUOTED_IDENTIFIER = 16;
        public const int DOT = 17;
        public const int ON = 18;
        public const int INNER = 19;
        public const int JOIN = 20;
        public const int LEFT = 21;
        public const int OUTER = 22;
        public const int RIGHT = 23;
        public const int FULL = 24;
        public const int WHERE = 25;
        public const int GROUP = 26;
        public const int BY = 27;
        public const int HAVING = 28;
        public const int ORDER = 29;
        public const int ASC = 30;
        public const int DESC = 31;
        public const int LIMIT = 32;
        public const int NATURAL = 33;
        public const int OFFSET = 34;
        public const int NOT = 35;
        public const int LIKE = 36;
        public const int PLUS = 37;
        public const int IN = 38;
        public const int IS = 39;
        public const int NULL = 40;
        public const int EXISTS = 41;
        public const int REAL = 42;
        public const int STRING_LITERAL = 43;
        public const int VARIABLE = 44;
        public const int COUNT = 45;
        public const int SUM = 46;
        public const int AVG = 47;
        public const int MIN = 48;
        public const int MAX = 49;
        public const int CAST = 50;
        public const int BOOLEAN = 51;
        public const int DATETIME = 52;
        public const int DECIMAL = 53;
        public const int FLOAT = 54;
        public const int INTEGER = 55;
        public const int LONG = 56;
        public const int STRING = 57;
        public const int COALESCE = 58;
        public const int DATEPART = 59;
        public const int DATEDIFF = 60;
        public const int YEAR = 61;
        public const int QUARTER = 62;
        public const int MONTH = 63;
        public const int DAYOFYEAR = 64;
        public const int DAY = 65;
        public const int WEEK = 66;
        public const int WEEKDAY = 67;
        public const int HOUR = 68;
        public const int MINUTE = 69;
        public const int SECOND = 70;
        public const int MILLISECOND = 71;
        public const int ROUND = 72;
        public const int RANGEBEGIN = 73;
        public const int RANGEEND = 74;
        public const int CASE = 75;
        public const int WHEN = 76;
        public const int THEN = 77;
        public const int ELSE = 78;
        public const int END = 79;
        public const int SLASH = 80;
        public const int AND = 81;
        public const int OR = 82;
        public const int EQUAL = 83;
        public const int NOT_EQUAL = 84;
        public const int LESS = 85;
        public const int GREATER = 86;
        public const int LESS_OR_EQUAL = 87;
        public const int GREATER_OR_EQUAL = 88;
        public const int MINUS = 89;
        public const int DIV = 90;
        public const int MOD = 91;
        public const int EXP = 92;
        public const int INCOMPLETE_REAL = 93;
        public const int INCOMPLETE_VARIABLE = 94;
        public const int INCOMPLETE_QUOTED_IDENTIFIER = 95;
        public const int WHITESPACE = 96;
        public const int INCOMPLETE_STRING_LITERAL = 97;
        public const int WILDCARD = 98;

        /// <summary>
        /// Keys are upper case, and the lookup uses the default case-sensitive comparer, so a match
        /// depends on the upper-cased characters the stream returns; a word missing from this table
        /// always lexes as IDENTIFIER.
        /// </summary>
        private static readonly Dictionary<string, int> keywords = new Dictionary<string, int>
        {
            { "UNION", UNION },
            { "ALL", ALL },
            { "SELECT", SELECT },
            { "DISTINCT", DISTINCT },
            { "AS", AS },
            { "FROM", FROM },
            { "ON", ON },
            { "INNER", INNER },
            { "JOIN", JOIN },
            { "LEFT", LEFT },
            { "OUTER", OUTER },
            { "RIGHT", RIGHT },
            { "FULL", FULL },
            { "WHERE", WHERE },
            { "GROUP", GROUP },
            { "BY", BY },
            { "HAVING", HAVING },
            { "ORDER", ORDER },
            { "ASC", ASC },
            { "DESC", DESC },
            { "LIMIT", LIMIT },
            { "OFFSET", OFFSET },
            { "NOT", NOT },
            { "LIKE", LIKE },
            { "IN", IN },
            { "IS", IS },
            { "NULL", NULL },
            { "EXISTS", EXISTS },
            { "COUNT", COUNT },
            { "SUM", SUM },
            { "AVG", AVG },
            { "MIN", MIN },
            { "MAX", MAX },
            { "CAST", CAST },
            { "BOOLEAN", BOOLEAN },
            { "DATETIME", DATETIME },
            { "DECIMAL", DECIMAL },
            { "FLOAT", FLOAT },
            { "INTEGER", INTEGER },
            { "LONG", LONG },
            { "STRING", STRING },
            { "COALESCE", COALESCE },
            { "DATEPART", DATEPART },
            { "DATEDIFF", DATEDIFF },
            { "YEAR", YEAR },
            { "QUARTER", QUARTER },
            { "MONTH", MONTH },
            { "DAYOFYEAR", DAYOFYEAR },
            { "DAY", DAY },
            { "WEEK", WEEK },
            { "WEEKDAY", WEEKDAY },
            { "HOUR", HOUR },
            { "MINUTE", MINUTE },
            { "SECOND", SECOND },
            { "MILLISECOND", MILLISECOND },
            { "ROUND", ROUND },
            { "RANGEBEGIN", RANGEBEGIN },
            { "RANGEEND", RANGEEND },
            { "CASE", CASE },
            { "WHEN", WHEN },
            { "THEN", THEN },
            { "ELSE", ELSE },
            { "END", END },
            { "AND", AND },
            { "OR", OR },
        };

        public OqlLexer()
        {
        }

        /// <summary>
        /// Gives the lexer a fresh shared state of its own.
        /// </summary>
        public OqlLexer(ICharStream input)
            : this(input, new RecognizerSharedState())
        {
        }

        public OqlLexer(ICharStream input, RecognizerSharedState state)
            : base(input, state)
        {
        }

        public override string GrammarFileName => "./Zenranix.Modeler.DataStorage/Oql/Parser/Oql.g";

        /// <summary>
        /// Called by the base Lexer for every token. On entry the input sits at the token's first
        /// character; on return every character of the token has been consumed, and the type and
        /// channel set at the end are what gets emitted.
        /// </summary>
        public override void mTokens()
        {
            int type;
            int channel = TokenChannels.Default;
            // LA(1) peeks at the next character without consuming it; only the branches below move
            // the input forward.
            int c = input.LA(1);
            if (IsWhitespace(c))
            {
                // A whole run of spaces, tabs and line breaks becomes a single token.
                while (IsWhitespace(input.LA(1)))
                    input.Consume();
                type = WHITESPACE;
                channel = TokenChannels.Hidden;
            }
            else if (IsNameStart(c))
            {
                // Name characters include digits and underscores, so a word stops only at the
                // first other character: "order_2" is read whole as ORDER_2.
                var word = new System.Text.StringBuilder();
                while (IsNamePart(input.LA(1)))
                {
                    word.Append((char)input.LA(1));
                    input.Consume();
                }
                // A keyword must match the whole word: "ORDERS" is one IDENTIFIER, not ORDER
                // followed by S, and "ORDER_2" is an IDENTIFIER too.
                type = keywords.TryGetValue(word.ToString(), out var keyword) ? keyword : IDENTIFIER;
            }
            else if (IsDigit(c))
            {
                // Traces: "12" gives NATURAL, "12.5" gives REAL, and "12." gives INCOMPLETE_REAL
                // with the dot inside it. "1.2.3" gives REAL "1.2", then DOT, then NATURAL "3".
                // There is no sign, so "-3" is MINUS followed by NATURAL.
                ConsumeDigits();
                type = NATURAL;
                if (input.LA(1) == '.')
                {
                    input.Consume();
                    // The choice is made from the first character after the dot, before the
                    // fraction digits are consumed.
                    type = IsDigit(input.LA(1)) ? REAL : INCOMPLETE_REAL;
                    ConsumeDigits();
                }
            }
            else if (c == '\'')
            {
                // Single quotes delimit string literals; the token text keeps the quotes and any
                // doubled quote inside them.
                type = ConsumeQuoted('\'', STRING_LITERAL, INCOMPLETE_STRING_LITERAL);
            }
            else if (c == '"')
            {
                // Double quotes use the same scanning and give a quoted identifier instead.
                type = ConsumeQuoted('"', QUOTED_IDENTIFIER, INCOMPLETE_QUOTED_IDENTIFIER);
            }
            else if (c == '$')
            {
                // The '$' is consumed first. "$" alone, or "$1", gives INCOMPLETE_VARIABLE, and
                // for "$1x" the loop below still takes "1x" into that same token.
                input.Consume();
                type = IsNameStart(input.LA(1)) ? VARIABLE : INCOMPLETE_VARIABLE;
                while (IsNamePart(input.LA(1)))
                    input.Consume();
            }
            else
            {
                // Operator consumes its own one or two characters, or throws without consuming
                // any.
                type = Operator(c);
            }
            // These two assignments are how the base lexer learns the result; whitespace on the
            // hidden channel never reaches the parser's default channel.
            state.type = type;
            state.channel = channel;
        }

        /// <summary>
        /// LA(2) looks one character beyond the current one to find the '=' of "&lt;=", "&gt;=" and
        /// "!=". So "&lt;=" is a single LESS_OR_EQUAL, "&lt;&gt;" is LESS followed by GREATER, and
        /// "==" is two EQUAL tokens.
        /// </summary>
        private int Operator(int c)
        {
            int type;
            switch (c)
            {
                case ';': type = SEMICOLON; break;
                case ',': type = COMMA; break;
                case '(': type = LPAREN; break;
                case ')': type = RPAREN; break;
                case '.': type = DOT; break;
                case '/': type = SLASH; break;
                case '*': type = ASTERISK; break;
                case '+': type = PLUS; break;
                case '-': type = MINUS; break;
                case ':': type = DIV; break;
                case '%': type = MOD; break;
                case '^': type = EXP; break;
                case '=': type = EQUAL; break;
                case '<': type = input.LA(2) == '=' ? LESS_OR_EQUAL : LESS; break;
                case '>': type = input.LA(2) == '=' ? GREATER_OR_EQUAL : GREATER; break;
                // A '!' not followed by '=' is treated like any unknown character.
                case '!':
                    if (input.LA(2) != '=')
                        goto default;
                    type = NOT_EQUAL;
                    break;
                default:
                    // Reported and skipped by Lexer.NextToken, like a character no rule matches.
                    throw new NoViableAltException("", 0, 0, input);
            }
            // The first character is always consumed here and the second only for the three
            // two-character operators; the throw in default happens before anything is consumed.
            input.Consume();
            if (type == LESS_OR_EQUAL || type == GREATER_OR_EQUAL || type == NOT_EQUAL)
                input.Consume();
            return type;
        }

        /// <summary>
        /// A doubled quote inside the quotes stands for the quote itself.
        /// </summary>
        private int ConsumeQuoted(char quote, int complete, int incomplete)
        {
            // Consumes the opening quote.
            input.Consume();
            while (true)
            {
                // Example: 'it''s' ends as a complete token covering all seven characters, while
                // 'ab'' runs to the end of input and gives the incomplete type.
                int c = input.LA(1);
                // Only the end of input stops an unclosed quote, so line breaks are taken into the
                // token.
                if (c == CharStreamConstants.EndOfFile)
                    return incomplete;
                input.Consume();
                // A quote either closes the token or, when a second quote follows, stands for
                // itself.
                if (c == quote)
                {
                    if (input.LA(1) != quote)
                        return complete;
                    input.Consume();
                }
            }
        }

        private void ConsumeDigits()
        {
            while (IsDigit(input.LA(1)))
                input.Consume();
        }

        /// <summary>
        /// Only these five ASCII characters count as whitespace; any other space character reaches
        /// Operator and is rejected.
        /// </summary>
        private static bool IsWhitespace(int c) => c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\f';

        private static bool IsDigit(int c) => c >= '0' && c <= '9';

        /// <summary>
        /// Only ASCII letters and underscore can start a name, and a digit starts a number instead:
        /// "2x" lexes as NATURAL "2" followed by IDENTIFIER "X".
        /// </summary>
        private static bool IsNameStart(int c) => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_';

        private static bool IsNamePart(int c) => IsNameStart(c) || IsDigit(c);
    }
}
