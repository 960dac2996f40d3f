/*
 * Connects OQL to the text editor by answering its requests for completions, trigger and confirm
 * characters, syntax coloring and error checks. Completion parses the text up to the cursor in
 * completion mode to obtain an AutoCompletionState. It then lexes the whole text to find the token
 * under the cursor, which gives the prefix already typed and the range a chosen item replaces.
 * Coloring maps each lexer token to a style by its type. Error checking parses, post-processes and
 * validates the full query against the stored context.
 */
using System;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui.TextEditor;
using AutoCompleteInfo = Zenranix.Modeler.Controls.TextEditors.AutoCompleteInfo;
using ITextEditorLanguage = Zenranix.Modeler.Controls.TextEditors.ITextEditorLanguage;
using SyntaxColoringString = Zenranix.Modeler.Controls.TextEditors.SyntaxColoringString;
using ErrorCollection = Zenranix.Modeler.Utility.Expressions.ErrorCollection;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;
using SyntaxColoringItem = Zenranix.Modeler.Controls.TextEditors.SyntaxColoringItem;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.GUI
{
    internal class OqlQueryLanguage : ITextEditorLanguage
    {
        private readonly OqlQueryContext context;

        /// <summary>
        /// A token of one of these types always counts as the prefix under the cursor; any other
        /// token counts only if its text is a valid name, otherwise the search ends with an empty
        /// prefix.
        /// </summary>
        private readonly int[] completionTokenTypes = {
			OqlLexer.IDENTIFIER, OqlLexer.QUOTED_IDENTIFIER, OqlLexer.PARAM_IDENTIFIER, OqlLexer.TOKEN_VARIABLE,
			OqlLexer.PLACEHOLDER, OqlLexer.TOKEN_SQL_CODE, OqlLexer.TOKEN_JOIN
		};
		/// <summary>
		/// Typing a trigger char opens completion and typing a confirm char accepts the selected
		/// item; IsAutoCompletionChar ignores both inside SQL code and join tokens.
		/// </summary>
		private static readonly char[] TRIGGER_CHARS = new[]{'$', '/', '.', '[' };
        private static readonly char[] CONFIRM_CHARS = new[]{'.', '/', ']', ' ', '(' };

		public OqlQueryLanguage(OqlQueryContext context)
		{
            this.context = context ?? throw new ArgumentNullException(nameof(context));
		}

		/// <summary>
		/// Gets auto-completion information based on a text and a cursor position inside the text.
		/// </summary>
		/// <param name="text">The text with which the auto-completion must be determined</param>
		/// <param name="cursor">The cursor position (zero-based)</param>
		/// <param name="selectionLength">The current textbox selection length</param>
		/// <returns>Auto-completion information</returns>
		public AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength)
		{
			// Only the text before the cursor is lexed for parsing, so input ends at the cursor
			// and the recorded state describes what may follow there; SetText still passes the
			// full text and the cursor.
			OqlLexer lexer = OqlQuery.CreateLexer(text.Substring(0, cursor));
			CommonTokenStream tokenStream = new CommonTokenStream(lexer);
			OqlParser parser = new OqlParser(tokenStream);
            parser.SetText(text, cursor);
            parser.EnableAutoCompletion();
			try
			{
                // An incomplete query is expected to fail parsing; the WrappedRecognitionException
                // is swallowed so the state the parser reached can still be read.
                parser.oqlQuery(context);
			}
			catch (WrappedRecognitionException)
			{
			}

			AutoCompletionState state = parser.GetAutoCompletionState();

			string prefix = "";
			// Fallback replace range, used when the cursor is in no completable token.
			TextRange textPosition = TextRange.FromCursor(text, cursor, selectionLength);
            CommonTokenStream tokenStreamAtCursor = new CommonTokenStream(OqlQuery.CreateLexer(text));
            int currentPosition = 0;
			foreach (IToken token in tokenStreamAtCursor.GetTokens())
			{
				// Token offsets are summed from text lengths, and a cursor at a token's end
				// belongs to that token; e.g. a 3-character token starting at offset 7 matches
				// cursors 8 to 10, and cursor 9 gives its first 2 characters as prefix.
				if (cursor > currentPosition && cursor <= currentPosition + token.Text.Length)
				{
					if (Array.IndexOf(completionTokenTypes, token.Type) < 0)
					{
						if (!NameUtil.IsValidName(NameConfig.AllowReservedWordsConfig, token.Text).Successful)
						{
							break;
						}
					}

					prefix = token.Text.Substring(0, cursor - currentPosition);
					if (token.Type == OqlLexer.QUOTED_IDENTIFIER || token.Type == OqlLexer.PARAM_IDENTIFIER)
					{
						// Double quotes are removed so the prefix compares against unquoted item
						// names.
						prefix = prefix.Replace("\"", "");
					}
					// The replace range covers the whole token, located by its line and column,
					// not only the part before the cursor.
					textPosition = new TextRange(token.Line, token.CharPositionInLine, token.Text.Length);
					break;
				}
				currentPosition += token.Text.Length;
			}

			return new AutoCompleteInfo(state.GetItems(), prefix, textPosition);
		}

		public string ExpectedTypes { get; }

		public bool IsTriggerChar(Char c, string text, int cursor)
		{
			return IsAutoCompletionChar(TRIGGER_CHARS, c, text, cursor);
		}

		public bool IsConfirmChar(Char c, string text, int cursor)
		{
            return IsAutoCompletionChar(CONFIRM_CHARS, c, text, cursor);
		}

        public bool DiscardConfirmChar(Char c)
		{
			return false;
		}

		/// <summary>
		/// Lexes the whole text to find the token at the cursor; inside SQL code or join tokens
		/// nothing triggers or confirms, elsewhere only membership of c in chars decides.
		/// </summary>
		private static bool IsAutoCompletionChar(char[] chars, Char c, string text, int cursor)
		{
            OqlLexer lexer = OqlQuery.CreateLexer(text);
			IToken tokenAtCursor = AntlrTokenUtil.FindToken(lexer, cursor);

			if (tokenAtCursor != null)
			{
				if (tokenAtCursor.Type == OqlLexer.TOKEN_SQL_CODE || tokenAtCursor.Type == OqlLexer.TOKEN_JOIN)
				{
					return false;
				}
			}

			return Array.IndexOf(chars, c) >= 0;
		}

		/// <summary>
		/// Gets syntax coloring information based on a text.
		/// </summary>
		/// <param name="text">The text with with the syntax coloring information must be computed</param>
		/// <returns>Syntax coloring information</returns>
		public SyntaxColoringString GetSyntaxColoringString(string text)
		{
			OqlLexer lexer = OqlQuery.CreateLexer(text);
			CommonTokenStream tokenStream = new CommonTokenStream(lexer);
			
			SyntaxColoringString coloring = new SyntaxColoringString();
			int totalLength = 0;
			foreach (IToken token in tokenStream.GetTokens())
			{
				// Tracks how much of the text the tokens cover, so any remainder can be colored
				// after the loop.
				totalLength += token.Text.Length;
				SyntaxColoringStyle style = StyleSheet.DefaultStyle;
				switch (token.Type)
				{
					// Literals and special tokens
					case OqlLexer.TOKEN_PARAMETER:
					case OqlLexer.TOKEN_SQL_CODE:
					case OqlLexer.TOKEN_JOIN:
					case OqlLexer.STRING_LITERAL:
					case OqlLexer.TOKEN_WHERE_EXPRESSION:
						// Tokens of these types whose text is wrapped like '[%X%]' get the
						// runtime-token style instead of literal style.
						if (token.Text.StartsWith("'[%") && token.Text.EndsWith("%]'"))
						{
							style = StyleSheet.RuntimeTokenStyle;
						}
						else
						{
							style = StyleSheet.LiteralStyle; // literal text color		
						}
						break;

					// Identifiers
					case OqlLexer.IDENTIFIER:
					case OqlLexer.QUOTED_IDENTIFIER:
					case OqlLexer.PARAM_IDENTIFIER:
						// Case is ignored here, so id, Id and ID all take keyword style and length
						// takes function style.
						switch (token.Text.ToUpperInvariant())
						{
							case "ID":
								style = StyleSheet.KeywordStyle;
								break;

							case "LENGTH":
								style = StyleSheet.FunctionStyle;
								break;

							default:
								style = StyleSheet.IdentifierStyle; // default text color
								break;
						}
						break;
					
					case OqlLexer.TOKEN_VARIABLE:
					case OqlLexer.PLACEHOLDER:
						style = StyleSheet.VariableStyle;
						break;

					// Reserved words
					case 5:
					case 6:
					case 7:
					case 8:
					case 11:
					case 13:
					case 18:
					case 19:
					case 20:
					case 21:
					case 22:
					case 23:
					case 24:
					case 25:
					case 26:
					case 27:
					case 28:
					case 29:
					case 30:
					case 31:
					case 32:
					case 34:
					case 35:
					case 36:
					case 38:
					case 39:
					case 40:
					case 41:
					case 45:
					case 46:
					case 47:
					case 48:
					case 49:
					case 51:
					case 52:
					case 53:
					case 54:
					case 55:
					case 56:
					case 57:
					case 61:
					case 62:
					case 63:
					case 64:
					case 65:
					case 66:
					case 67:
					case 68:
					case 69:
					case 70:
					case 71:
					case 75:
					case 76:
					case 77:
					case 78:
					case 79:
					case 81:
					case 82:
						style = StyleSheet.KeywordStyle; // keywords
						break;

					// Built-in functions
					case 50:
					case 58:
					case 59:
					case 60:
					case 72:
					case 73:
					case 74:
						style = StyleSheet.FunctionStyle; 
						break;
				}
				// One item per token in text order, so the item texts joined together give back
				// the lexed text.
				coloring.AddItem(new SyntaxColoringItem(token.Text, style));
			}

			// Potential suffix, coloring with default
			if (totalLength != text.Length)
			{
				// Uncovered trailing text is added in default style so the coloring spans the
				// whole input.
				coloring.AddItem(new SyntaxColoringItem(text.Substring(totalLength), StyleSheet.DefaultStyle));
			}

			return coloring;
		}

		public ErrorCollection CheckForErrors(string text)
		{
			// When FromString returns null, an empty collection is returned; otherwise PostProcess
			// resolves names before CheckForErrors runs against the same context.
			OqlQuery q = OqlQuery.FromString(text);
			if (q == null)
			{
				return new ErrorCollection();
			}
			q.PostProcess(this.context);
			return q.CheckForErrors(this.context);
		}
    }
}
