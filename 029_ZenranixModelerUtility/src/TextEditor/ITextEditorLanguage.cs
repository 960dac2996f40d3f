namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// Represents a language which should be available from the TextEditor.
    /// Each language provider is recommended to define a filters subclass for the user to instantiate and pass to the GetAutoCompletionInfo method.
    /// This will provide strong typing to this interface.
    /// </summary>
    public interface ITextEditorLanguage
    {
        /// <summary>
        /// Returns the auto completion information given the current text and the cursor position, and
        /// optionally an auto completion filter.
        /// </summary>
        /// <param name="text">The text input by the user.</param>
        /// <param name="cursor">The position of the cursor in the text field.</param>
        /// <param name="selectionLength">The length of the selection in the text field, if any.</param>
        /// <returns>Auto completion information.</returns>
        AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength);

        /// <summary>
        /// Returns a textual representation of the expected types of the current expression, if known.
        /// </summary>
        string ExpectedTypes { get; }

        /// <summary>
        /// Returns whether or not the given character triggers auto completion, given the entire text, and the cursor position in the text.
        /// </summary>
        bool IsTriggerChar(char c, string text, int cursor);

        /// <summary>
        /// Returns whether or not the given character confirms auto completion, given the entire text, and the cursor position in the text.
        /// </summary>
        bool IsConfirmChar(char c, string text, int cursor);

        /// <summary>
        /// In special cases, there are reasons not to use a confirm character while it actually is a confirm character.
        /// This method should not return true when the text suggests the user is creating a new something, which would
        /// actually be wrong.
        /// </summary>
        bool DiscardConfirmChar(char c);

        /// <summary>
        /// Returns an object that describes the content of the given string, to be used for syntax coloring.
        /// Whether or not the returned information is used to do syntax coloring depends on a flag.
        /// </summary>
        SyntaxColoringString GetSyntaxColoringString(string text);

        /// <summary>
        /// Returns a collection of errors. An error is a piece of code that is invalid, according to the rules
        /// of the language. This error is accompanied by an error message, describing what exactly is wrong.
        /// </summary>
        ErrorCollection CheckForErrors(string text);
    }
}
