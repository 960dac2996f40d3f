/*
 * Binds a string property to a language-aware text editor control. Height, error display,
 * multiline mode and padding are set fluently and read when CreateEtoEditControl builds the
 * editor. Text typed in the editor is written to the property, and a value-changed notification
 * follows. UpdateEtoEditControl goes the other way, unsubscribing around its own writes so they
 * are not echoed back. Equality adds the language's expected types to the base comparison.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
	public class TextEditorController : NormalEditController<string>
	{
		private int height;
		private bool showErrors = true;
		private bool multiline = true;
		private Padding textPadding;
		// Qualified: the namespace UIFramework.TextEditor would otherwise hide the Eto text editor control.
		private Controls.TextEditors.TextEditor etoEditControl;
		private readonly ITextEditorLanguage textEditorLanguage;

		public TextEditorController(ITextEditorLanguage textEditorLanguage, bool showLabel) : base(showLabel)
		{
			this.textEditorLanguage = textEditorLanguage;
		}

		public TextEditorController SetHeight(int newHeight)
		{
			height = newHeight;
			return this;
		}
		
		public TextEditorController ShowErrors(bool show)
		{
			showErrors = show;
			return this;
		}

		/// <summary>
		/// Single-line mode also turns errors off and sets padding to 6 horizontal and 2 vertical;
		/// a later ShowErrors or SetTextPadding call overrides these.
		/// </summary>
		public TextEditorController SetMultiline(bool multiline)
		{
			this.multiline = multiline;
			if (!multiline)
			{
				showErrors = false;
				textPadding = new Padding(6, 2);
			}

			return this;
		}

		public TextEditorController SetTextPadding(int newTextPadding)
		{
			textPadding = new Padding(newTextPadding);
			return this;
		}
		
		public TextEditorController SetTextPadding(int horizontal, int vertical)
		{
			textPadding = new Padding(horizontal, vertical);
			return this;
		}

		protected override Control CreateEtoEditControl()
		{
			etoEditControl = new Controls.TextEditors.TextEditor(textPadding);
			etoEditControl.SetLanguage(textEditorLanguage);
			// A height of 0 means unset, which leaves the control's own height.
			if (height != 0)
			{
				etoEditControl.Height = height;
			}

			etoEditControl.Multiline = multiline;
			etoEditControl.ShowErrors = showErrors;
			etoEditControl.TextChangedEvent += textEditorControl_TextChanged;
			// Each time the editor is shown, it is refreshed from the property.
			etoEditControl.Shown += (_, __) => UpdateEtoEditControl();
			return etoEditControl;
		}

		/// <summary>
		/// true gives Expression and false gives SingleLineExpression.
		/// </summary>
		public override PropertyKind Kind => multiline ? PropertyKind.Expression : PropertyKind.SingleLineExpression;

		public override bool Equals(object obj)
		{
			return base.Equals(obj) && ((TextEditorController)obj)?.textEditorLanguage.ExpectedTypes == this.textEditorLanguage.ExpectedTypes;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ textEditorLanguage.ExpectedTypes.GetHashCode();
		}

		private void textEditorControl_TextChanged(string newText)
		{
			Property.SetValue(newText);
			RaisePropertyValueChanged();
		}

		protected override void UpdateEtoEditControl()
		{
			// The handler is removed while the editor is updated, so setting Text does not write
			// back into the property or raise a change.
			etoEditControl.TextChangedEvent -= textEditorControl_TextChanged;

			var text = Property.GetValue();
			// Text is assigned only when it differs, so an unchanged property leaves the editor's
			// content alone.
			if (text != etoEditControl.Text)
			{
				etoEditControl.Text = text;
			}

			if (etoEditControl.ReadOnly != !Property.IsEditable)
			{
				etoEditControl.ReadOnly = !Property.IsEditable;
			}

			// The language is taken from the property's edit controller, cast to
			// TextEditorController, rather than from this instance's field.
			etoEditControl.SetLanguage(((TextEditorController)Property.EditController).textEditorLanguage);
			etoEditControl.TextChangedEvent += textEditorControl_TextChanged;
		}
	}
}
