using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows;

public class StringTemplateTextEditorLanguage : ITextEditorLanguage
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
    /// Colouring items are added in token order, so their texts concatenated equal the input.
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
                    // Only the digits are coloured as a variable; the braces use the function
                    // style. Trimming all braces is harmless because the parser yields single
                    // braces here.
                    var placeholderNumber = token.Text.TrimStart('{').TrimEnd('}');
                    result.AddItem(new SyntaxColoringItem("{", StyleSheet.FunctionStyle));
                    result.AddItem(new SyntaxColoringItem(placeholderNumber, StyleSheet.VariableStyle));
                    result.AddItem(new SyntaxColoringItem("}", StyleSheet.FunctionStyle));
                    break;
                default:
                    result.AddItem(new SyntaxColoringItem(token.Text, StyleSheet.DefaultStyle));
                    break;
            }
        }

        return result;
    }

    public ErrorCollection CheckForErrors(string text)
    {
        // No errors are reported in the editor; placeholder problems come from the model check.
        return new ErrorCollection();
    }
}
