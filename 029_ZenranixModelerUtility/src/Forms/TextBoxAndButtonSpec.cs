/*
 * Describes a string property edited in a text box with a button beside it that runs a
 * caller-supplied action. It reuses TextBoxSpec's text box setup by overriding
 * GetTextBoxFromControl to reach the text box inside a TextBoxAndButtonControl. After each click
 * it runs the action and then rebuilds the properties control. The protected base constructor
 * leaves the text box options at their field defaults.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.Forms.PropertyGrid;

namespace Zenranix.Modeler.Utility.Forms {
	public sealed class TextBoxAndButtonSpec : TextBoxSpec {
		private readonly Action buttonAction;
		private readonly string buttonCaption;
		private readonly bool isButtonEnabled;

		public TextBoxAndButtonSpec(string name, string buttonCaption, Action buttonAction, bool isButtonEnabled = true) : base(name) {
            this.buttonCaption = buttonCaption;
			this.buttonAction = buttonAction;
			this.isButtonEnabled = isButtonEnabled;
			EditorType = typeof(TextBoxAndButtonUITypeEditor);
		}

        public Action ButtonAction {
			get { return buttonAction; }
		}

		protected override TextBox GetTextBoxFromControl(Control innerControl) {
			return ((TextBoxAndButtonControl) innerControl).TextBox;
		}

        /// <summary>
        /// Casts FocusControl, so this works only once FocusControl holds the
        /// TextBoxAndButtonControl.
        /// </summary>
        public void SetButtonEnabled(bool buttonEnabled)
        {
            ((TextBoxAndButtonControl) FocusControl).Button.Enabled = buttonEnabled;
        }

        internal override Control CreateInnerControl(IPropertiesControl propertiesControl) {
			TextBoxAndButtonControl textBoxAndButton = new TextBoxAndButtonControl();
			InitTextBox(textBoxAndButton, propertiesControl);
            textBoxAndButton.Button.Text = buttonCaption;
            // Each click runs the action first and rebuilds the properties control after the
            // action returns.
            textBoxAndButton.Button.Click += (s, e) => {
												 buttonAction();
												 propertiesControl.RebuildContents();
											 };
            textBoxAndButton.Button.Enabled = isButtonEnabled;
			return textBoxAndButton;
		}

		protected override bool InnerEquals(PropertySpec<string> otherPropertySpec) {
			TextBoxAndButtonSpec that = (TextBoxAndButtonSpec) otherPropertySpec;
			// Equal when the caption and the enabled flag match; the action itself is not
			// compared.
			return this.buttonCaption == that.buttonCaption && this.isButtonEnabled == that.isButtonEnabled;
		}
	}
}
