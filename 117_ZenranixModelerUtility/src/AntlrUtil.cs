/*
 * Helpers for ANTLR parsers: number parsing that reports overflow as a RecognitionException at the
 * current input, and a lookup of the token that covers a character offset.
 */
using Antlr.Runtime;

namespace Zenranix.Modeler.Utility
{
    public static class AntlrUtil
    {
        public static long ParseLong(string text, ITokenStream input)
        {
            try
            {
                // long.Parse follows the current culture, and only overflow is converted here, so
                // a FormatException reaches the caller unchanged.
                return long.Parse(text);
            }
            catch (System.OverflowException)
            {
                throw new RecognitionException("Number " + text + " is too large.", input);
            }
        }

        public static double ParseDouble(string text, ITokenStream input)
        {
            try
            {
                return System.Convert.ToDouble(text, DoubleUtil.InvariantNumberFormatInfo);
            }
            catch (System.OverflowException)
            {
                throw new RecognitionException("Number " + text + " is too large.", input);
            }
        }

        public static IToken FindToken(ITokenSource tokenSource, int cursor)
        {
            int _;
            return FindToken(tokenSource, cursor, out _);
        }

        // From https://stackoverflow.com/a/7158285

        public static IToken FindToken(ITokenSource tokenSource, int cursor, out int tokenStartIndex)
        {
            var tokenStream = new CommonTokenStream(tokenSource);

            tokenStartIndex = 0;

            foreach (var token in tokenStream.GetTokens())
            {
                // A token covers the offsets from just after its start to its end. For tokens "ab"
                // and "cd", cursor 1 or 2 gives "ab", 3 or 4 gives "cd", and 0 or 5 gives null.
                if (cursor > tokenStartIndex && cursor <= tokenStartIndex + token.Text.Length)
                    return token;

                tokenStartIndex += token.Text.Length;
            }

            return null;
        }
    }
}
