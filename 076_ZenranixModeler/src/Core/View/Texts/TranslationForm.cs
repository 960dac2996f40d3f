/*
 * Describes a dialog showing the source language, source text and destination language as
 * read-only fields, with an editable destination text. Edits are written back to DestinationText,
 * which starts as the text passed in, so the caller can read the edited value from it.
 */
using Zenranix.Modeler.Internationalization;

using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Texts;

class TranslationForm : DefaultFormSpec
{
    public override LocalizableString Title => "Translation";

    private readonly string sourceLanguage;

    private readonly string sourceText;

    private readonly string destinationLanguage;

    public string DestinationText { get; private set; }

    public TranslationForm(string sourceLanguage, string sourceText, string destinationLanguage, string destinationText)
    {
        this.sourceLanguage = sourceLanguage;
        this.sourceText = sourceText;
        this.destinationLanguage = destinationLanguage;

        DestinationText = destinationText;
    }

    public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
    {
        form.AddTextBox("Source language", isReadOnly: true).Get(() => sourceLanguage);

        form.AddMultilineTextBox("Source text", 5, isReadOnly: true).Get(() => sourceText);

        form.AddTextBox("Destination language", isReadOnly: true).Get(() => destinationLanguage);

        // Only this box has a setter and takes the focus, so the user can start typing the
        // translation straight away.
        form.AddMultilineTextBox("Destination text", 5).Get(() => DestinationText).Set(v => DestinationText = v).Focused();
    }
}
