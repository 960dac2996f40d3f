/*
 * Describes a string property edited in a TextBox, with options for multiline input, password
 * masking, row count, maximum length and a monospace font. CreateInnerControl builds the box, and
 * InitTextBox applies the options and hooks TextChanged, which writes the text into the spec and
 * rebuilds the properties control. UpdateInnerControl copies the spec's value into the box and
 * mirrors IsEditable onto ReadOnly. Subclasses reuse this setup by overriding
 * GetTextBoxFromControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs;

namespace Zenranix.Modeler.Utility.Forms {
	public class TextBoxSpec : FluentPropertySpec<string, TextBoxSpec> {
		private readonly bool multiline;
		private readonly bool password;
		private readonly int numberOfRows;
		private readonly bool monospaceFont;
		private readonly int maxLength;

		protected TextBoxSpec(string name) : base(name) { }

		public TextBoxSpec(string name, bool multiline = false, bool password = false, int numberOfRows = 10, int? maxLength = null, bool monospaceFont = false)
			: base(name) {
			this.multiline = multiline;
			this.password = password;
			this.numberOfRows = numberOfRows;
			this.monospaceFont = monospaceFont;
			// A null maxLength becomes 32767.
			this.maxLength = maxLength ?? 32767;

			if (multiline) {
				EditorType = typeof (StringEditor);
			}
		}

		/// <summary>
		/// Only multiline specs report that they can grow, matching the StringEditor choice in the
		/// constructor.
		/// </summary>
		internal override bool CanGrowVertically {
			get { return multiline; }
		}

		protected virtual TextBox GetTextBoxFromControl(Control innerControl) {
			return (TextBox) innerControl;
		}

		internal override Control CreateInnerControl(IPropertiesControl propertiesControl) {
			BetterTextBox textBox = new BetterTextBox();
			InitTextBox(textBox, propertiesControl);
			return textBox;
		}

		internal void InitTextBox(Control innerControl, IPropertiesControl propertiesControl) {
			TextBox textBox = GetTextBoxFromControl(innerControl);

			textBox.UseSystemPasswordChar = password;
			textBox.TextChanged += (sender, args) => textBox_TextChanged(textBox, propertiesControl);

			if (multiline) {
				textBox.Multiline = true;
				// The single-line height is multiplied by numberOfRows; for example, a 20-pixel
				// box with the default 10 rows becomes 200 pixels tall.
				textBox.Height *= numberOfRows;
				textBox.AcceptsReturn = true;
				textBox.ScrollBars = ScrollBars.Vertical;
			}

			textBox.MaxLength = maxLength;

			if (monospaceFont) {
				textBox.Font = new Font(FontFamily.GenericMonospace, 10F);
			}
		}

		internal override void UpdateInnerControl(IPropertiesControl propertiesControl, Control innerControl) {
			TextBox textBox = GetTextBoxFromControl(innerControl);
			string value = GetValue();
			// Text is assigned only when it differs. A read-only box then gets an empty selection
			// at the start, while an editable box has all its text selected.
			if (textBox.Text != value) {
				textBox.Text = value;
				if (!IsEditable) {
					textBox.Select(0, 0);
				} else {
					textBox.SelectAll();
				}
			}

			if (textBox.ReadOnly != !IsEditable) {
				textBox.ReadOnly = !IsEditable;
			}
		}

		private void textBox_TextChanged(TextBox textBox, IPropertiesControl propertiesControl) {
			// The guard stops the TextChanged fired by UpdateInnerControl's own assignment from
			// writing the same value back and rebuilding again.
			if (textBox.Text != GetValue()) {
				SetValue(textBox.Text);
				propertiesControl.RebuildContents();
			}
		}

		protected override bool InnerEquals(PropertySpec<string> otherPropertySpec) {
			TextBoxSpec that = (TextBoxSpec) otherPropertySpec;
			// monospaceFont is not part of the comparison.
			return that.multiline.Equals(multiline) && 
				that.password.Equals(password) && 
				that.numberOfRows == numberOfRows && 
				that.maxLength == maxLength;
		}
	}
}
