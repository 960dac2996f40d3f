/*
 * Finds the ANTLR token that covers a character position by adding up token text lengths from the
 * start of the source.
 */
using Antlr.Runtime;
using ITokenSource = Antlr.Runtime.ITokenSource;

namespace Zenranix.Modeler.Utility.Gui.TextEditor
{
	public static class AntlrTokenUtil
	{
		public static IToken FindToken(ITokenSource tokenSource, int cursor)
		{
			int startIndex;
			return FindToken(tokenSource, cursor, out startIndex);
		}

		/// <summary>
		/// Token i covers the range (start, start + length], with starts gained by summing lengths.
		/// With tokens "ab" and "cd", cursor 2 returns "ab" and cursor 3 returns "cd" with a start
		/// of 2. Cursor 0 or a position past the end returns null. Reading the stream pulls tokens
		/// from the source.
		/// </summary>
		public static IToken FindToken(ITokenSource tokenSource, int cursor, out int tokenStartIndex)
		{
			var stream = new CommonTokenStream(tokenSource);
			tokenStartIndex = 0;
			var tokens = stream.GetTokens();
			foreach (var token in tokens)
			{
				if (cursor > tokenStartIndex && cursor <= tokenStartIndex + token.Text.Length)
					return token;
				tokenStartIndex = tokenStartIndex + token.Text.Length;
			}
			return null;
		}
	}
}
