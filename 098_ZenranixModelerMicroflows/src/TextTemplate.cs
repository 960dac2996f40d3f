/*
 * Template whose text is a Text object; the string Text property reads and writes that object's
 * CurrentText.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "TextTemplate", SdkName = "Microflows$TextTemplate")]
	public sealed class TextTemplate : Template, IHasTexts
	{
		public TextTemplate(ITemplateContainer container)
			: base(container)
		{
			this._textText = new UndoAware<Text>(this, new Text(this));
		}

		private readonly UndoAware<Text> _textText;

		[ModelProperty("Text", RetentionType.Copy, SdkName = "text")]
		public Text TextText
		{
			get => _textText.Value;
			set
			{
				// Null is rejected, and each new Text is made to point back to this template as
				// its container.
				if (value == null)
				{
					throw new System.ArgumentNullException(nameof(value));
				}
				_textText.Value = value;
				value.Container = this;
			}
		}

		public override string Text
		{
			get => TextText.CurrentText;
			set => UndoManager.PropDo(this, "text", delegate { TextText.CurrentText = value; });
		}

		public override void Check(IProblems problems)
		{
			// Warns about empty text and checks the placeholders against the parameter count
			// before the base class checks each parameter.
			TextText.WarningIfEmpty(problems, this, "", "Empty template");
			TextTemplateUtil.CheckPlaceHolders(GetProject(), problems, this, TextText, Parameters.Count);
			base.Check(problems);
		}

		public void CollectTexts(TextOccurrences occurrences)
		{
			if (TextText != null)
				occurrences.AddOccurrence(this, TextText);
		}

		protected override void ClearText()
		{
			// Blanks every item of the existing Text in place instead of replacing the object.
			foreach (var text in TextText.Items)
				text.Text = "";
		}
	}
}
