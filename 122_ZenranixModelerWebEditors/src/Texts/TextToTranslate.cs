namespace Zenranix.Modeler.WebEditors.Texts;

internal record TextToTranslate(
    string Key
    , string TextId
    , string DefaultLanguageText
    , string CurrentText)
{
    public string Key { get; } = Key;

    public string TextId { get; } = TextId;

    public string DefaultLanguageText { get; } = DefaultLanguageText;

    public string CurrentText { get; set; } = CurrentText;

    /// <summary>
    /// True when CurrentText is empty or, once trimmed, is wrapped in angle brackets, such as
    /// "&lt;Name&gt;". Whitespace-only text counts as neither.
    /// </summary>
    public bool CanBeTranslated
    {
        get
        {
            var placeholder =  CurrentText.Trim().StartsWith('<') && CurrentText.Trim().EndsWith('>');
            return (string.IsNullOrEmpty(CurrentText)) | placeholder;
        }
    }
}
