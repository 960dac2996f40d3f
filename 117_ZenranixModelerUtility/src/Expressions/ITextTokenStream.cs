using System.Collections;

namespace Zenranix.Modeler.Utility.Expressions
{
    /// <summary>
    /// Implementers supply Tokens and enumerate them. GetText and the cursor lookup are extension
    /// members built on the enumeration (TextTokenStreamExtensions; net48 has no default
    /// interface members).
    /// </summary>
    public interface ITextTokenStream: IEnumerable<ITextToken>
    {
        IEnumerable<ITextToken> Tokens { get; }
    }

    public static class TextTokenStreamExtensions
    {
        public static string GetText(this ITextTokenStream stream)
        {
            return String.Join("", stream.Select(t => t.Text));
        }

        public static ITextToken? GetTokenAtCursor(this ITextTokenStream stream, int cursor)
        {
            return GetTokenAtCursor(stream, cursor, out _);
        }

        /// <summary>
        /// A cursor belongs to the token it sits at the end of or inside. With tokens "ab" and
        /// "cd", cursor 2 gives "ab" with start 0, and cursor 3 gives "cd" with start 2. Cursor 0,
        /// or a cursor past the text, returns null.
        /// </summary>
        public static ITextToken? GetTokenAtCursor(this ITextTokenStream stream, int cursor, out int tokenStartIndex)
        {
            tokenStartIndex = 0;

            foreach (var token in stream)
            {
                if (cursor > tokenStartIndex && cursor <= tokenStartIndex + token.Text.Length)
                {
                    return token;
                }

                tokenStartIndex += token.Text.Length;
            }

            return null;
        }
    }
}
