using System.Collections;

namespace Zenranix.Modeler.Utility.Expressions
{
    /// <summary>
    /// Implementers supply only Tokens. Enumeration, GetText and the cursor lookup are default
    /// members built on it.
    /// </summary>
    public interface ITextTokenStream: IEnumerable<ITextToken>
    {
        IEnumerable<ITextToken> Tokens { get; }

        IEnumerator<ITextToken> IEnumerable<ITextToken>.GetEnumerator()
        {
            return Tokens.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Tokens.GetEnumerator();
        }

        public string GetText()
        {
            return String.Join("", this.Select(t => t.Text));
        }

        public ITextToken? GetTokenAtCursor(int cursor)
        {
            return GetTokenAtCursor(cursor, out _);
        }

        /// <summary>
        /// A cursor belongs to the token it sits at the end of or inside. With tokens "ab" and
        /// "cd", cursor 2 gives "ab" with start 0, and cursor 3 gives "cd" with start 2. Cursor 0,
        /// or a cursor past the text, returns null.
        /// </summary>
        public ITextToken? GetTokenAtCursor(int cursor, out int tokenStartIndex)
        {
            tokenStartIndex = 0;

            foreach (var token in this)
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
