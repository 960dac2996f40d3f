/*
 * Supplies a text editor with colouring for template text and nothing else: completion is always
 * empty, no character triggers or confirms, and no errors are reported. The template language
 * tokenizes the text, and each token is mapped to a style. A second, explicit implementation
 * reuses that result and converts it into the types of the other editor interface.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows;

public class StringTemplateTextEditorLanguage : ITextEditorLanguage, Controls.TextEditors.ITextEditorLanguage
{
    private readonly ITemplateLanguage language;

    public StringTemplateTextEditorLanguage(ITemplateLanguage language)
    {
        this.language = language;
    }

    public AutoCompleteInfo GetAutoCompletionInfo(string text, int cursor, int selectionLength)
    {
        return AutoCompleteInfo.Empty;
    }

    public string ExpectedTypes => string.Empty;

    public bool IsTriggerChar(char c, string text, int cursor) => false;

    public bool IsConfirmChar(char c, string text, int cursor) => false;

    public bool DiscardConfirmChar(char c) => false;

    /// <summary>
    /// Tokens come back in text order, so appending the items in turn rebuilds the full text with
    /// styles attached.
    /// </summary>
    public SyntaxColoringString GetSyntaxColoringString(string text)
    {
        var result = new SyntaxColoringString();
        var parsedText = language.Parse(text);
        foreach (var token in parsedText)
        {
            switch (token.Type)
            {
                case TokenType.Keyword:
                    result.AddItem(new SyntaxColoringItem(token.Text, StyleSheet.KeywordStyle));
                    break;
                case TokenType.Placeholder:
                    // For the token "{12}" this yields "12", coloured as a variable between two
                    // braces coloured as functions.
                    var placeholderNumber = token.Text.TrimStart('{').TrimEnd('}');
                    result.AddItem(new SyntaxColoringItem("{", StyleSheet.FunctionStyle));
                    result.AddItem(new SyntaxColoringItem(placeholderNumber, StyleSheet.VariableStyle));
                    result.AddItem(new SyntaxColoringItem("}", StyleSheet.FunctionStyle));
                    break;
                // Unrecognized text, including escaped braces, keeps the default style.
                default:
                    result.AddItem(new SyntaxColoringItem(token.Text, StyleSheet.DefaultStyle));
                    break;
            }
        }

        return result;
    }

    public ErrorCollection CheckForErrors(string text)
    {
        return new ErrorCollection();
    }

    // The Eto text editor (TextEditorController) takes the language through the Controls.TextEditors interface: the
    // same colouring, no completion and no errors, in that editor's types.
    Controls.TextEditors.AutoCompleteInfo Controls.TextEditors.ITextEditorLanguage.GetAutoCompletionInfo(string text, int cursor, int selectionLength) =>
        Controls.TextEditors.AutoCompleteInfo.Empty;

    bool Controls.TextEditors.ITextEditorLanguage.IsTriggerChar(char c, string text, int cursor) => false;

    bool Controls.TextEditors.ITextEditorLanguage.IsConfirmChar(char c, string text, int cursor) => false;

    Controls.TextEditors.SyntaxColoringString Controls.TextEditors.ITextEditorLanguage.GetSyntaxColoringString(string text)
    {
        var result = new Controls.TextEditors.SyntaxColoringString();
        foreach (var item in GetSyntaxColoringString(text).Items)
        {
            // The colour is carried over through its ARGB value; of the font style only bold is
            // kept, and anything else becomes regular.
            var style = new Controls.TextEditors.SyntaxColoringStyle(Eto.Drawing.Color.FromArgb(item.Style.Color.ToArgb()),
                item.Style.FontStyle.HasFlag(System.Drawing.FontStyle.Bold) ? Controls.TextEditors.SyntaxFontStyle.Bold : Controls.TextEditors.SyntaxFontStyle.Regular);
            result.AddItem(new Controls.TextEditors.SyntaxColoringItem(item.Text, style));
        }
        return result;
    }

    Utility.Expressions.ErrorCollection Controls.TextEditors.ITextEditorLanguage.CheckForErrors(string text) => new Utility.Expressions.ErrorCollection();
}
