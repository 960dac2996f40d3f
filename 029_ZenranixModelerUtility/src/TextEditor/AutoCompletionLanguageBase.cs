/*
 * Serves auto-completion and the trigger and confirm checks for editor languages whose text is
 * tokenized by an ANTLR 3 lexer supplied by the subclass. Each call lexes the whole text again and
 * looks up the token at the cursor. A completable token there decides both the filter text and the
 * range to replace; a string-expression token there turns off every trigger and confirm character.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Modeler.Utility.Gui.TextEditor;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// Base of the editor languages built on an ANTLR 3 lexer: completion replaces the completable
    /// token under the cursor (filtered by its part before the cursor); inside a string expression
    /// no character triggers or confirms completion.
    /// </summary>
    public abstract class AutoCompletionLanguageBase : ITextEditorLanguage
    {
        public abstract SyntaxColoringString GetSyntaxColoringString(string text);
        public abstract ErrorCollection CheckForErrors(string text);
        public abstract string ExpectedTypes { get; }
        protected abstract List<AutoCompleteViewModel> GetAutoCompletionViewModels(string textBeforeCursor, string completionText);
        protected abstract IEnumerable<int> CompletableTokenTypes { get; }
        protected abstract IEnumerable<int> StringExpressionTokenTypes { get; }
        protected abstract IEnumerable<char> TriggerChars { get; }
        protected abstract IEnumerable<char> ConfirmCharsToKeep { get; }
        protected abstract IEnumerable<char> ConfirmCharsToDiscard { get; }
        protected abstract ITokenSource CreateLexer(string text);
        /// <summary>
        /// Both kinds of confirm characters confirm completion; DiscardConfirmChar tells which of
        /// them are not kept in the text.
        /// </summary>
        private IEnumerable<char> ConfirmChars => ConfirmCharsToKeep.Concat(ConfirmCharsToDiscard);

        public virtual AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength)
        {
            var completionText = "";
            // The default range comes from the cursor and the selection and is used when the
            // cursor is not on a completable token.
            var range = TextRange.FromCursor(text, cursor, selectionLength);
            var completableToken = AntlrTokenUtil.FindToken(CreateLexer(text), cursor, out var tokenStart);

            if (completableToken != null && CompletableTokenTypes.Contains(completableToken.Type))
            {
                // Only the part before the cursor filters the suggestions: for the token
                // "Customer" starting at 10 with the cursor at 13, the filter is "Cus".
                completionText = completableToken.Text.Substring(0, cursor - tokenStart);
                // The range spans the whole token, so accepting a suggestion also replaces the
                // part of the token after the cursor.
                range = new TextRange(completableToken.Line, completableToken.CharPositionInLine, completableToken.Text.Length);
            }

            var textBeforeCursor = text.Substring(0, cursor);
            return new AutoCompleteInfo(GetAutoCompletionViewModels(textBeforeCursor, completionText), completionText, range);
        }

        public bool IsTriggerChar(char c, string text, int cursor) => IsControlChar(TriggerChars, c, text, cursor);

        public bool IsConfirmChar(char c, string text, int cursor) => IsControlChar(ConfirmChars, c, text, cursor);

        public bool DiscardConfirmChar(char c) => ConfirmCharsToDiscard.Contains(c);

        private bool IsControlChar(IEnumerable<char> controlChars, char currentChar, string text, int cursor)
        {
            // A new lexer runs over the full text on every typed character that is checked.
            var token = AntlrTokenUtil.FindToken(CreateLexer(text), cursor);
            if (token != null && StringExpressionTokenTypes.Contains(token.Type))
            {
                // Inside a string expression no character triggers or confirms completion,
                // whatever the character lists contain.
                return false;
            }

            return controlChars.Contains(currentChar);
        }
    }
}
