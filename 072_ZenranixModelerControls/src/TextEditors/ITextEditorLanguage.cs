/*
 * Supplies language-specific behavior to a text editor: auto-completion at a cursor and selection,
 * trigger and confirm characters, syntax coloring and error checking of the text.
 */
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Controls.TextEditors
{
    public interface ITextEditorLanguage
    {
        AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength);

        string ExpectedTypes { get; }

        bool IsTriggerChar(char c, string text, int cursor);

        bool IsConfirmChar(char c, string text, int cursor);

        /// <summary>
        /// Takes only the character, without the text or the cursor, unlike the two character
        /// checks above.
        /// </summary>
        bool DiscardConfirmChar(char c);

        SyntaxColoringString GetSyntaxColoringString(string text);

        ErrorCollection CheckForErrors(string text);
    }
}
