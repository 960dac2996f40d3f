/*
 * Form that shows source and destination languages and texts for a translation; only the
 * destination text is bound for editing.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Texts
{
	public class TranslationForm : FormObject
	{
		private string sourceLanguage;
		private string sourceText;
		private string destinationLanguage;
		private string destinationText;

		public TranslationForm(string sourceLanguage, string sourceText, string destinationLanguage, string destinationText)
		{
			this.sourceLanguage = sourceLanguage;
			this.sourceText = sourceText;
			this.destinationLanguage = destinationLanguage;
			this.destinationText = destinationText;
		}
		
		public string DestinationText
		{
			get { return destinationText; }
		}

		public override void CollectControls(FormSpec form)
		{
			form.AddTextBox("Source language")
				.Get(() => sourceLanguage);
			form.AddMultilineTextBox("Source text")
				.Get(() => sourceText);
			form.AddTextBox("Destination language")
				.Get(() => destinationLanguage);
			// Only this control has a Set binding, so edits land in destinationText and are read
			// back through DestinationText; this control also receives focus.
			form.AddMultilineTextBox("Destination text").Get(() => destinationText).Set(v => { destinationText = v; })
				.Focused(true);
		}
	}
}
