/*
 * Registers the password text box form, which inherits all its controls from the shared login
 * form.
 */
using Zenranix.Modeler.Core.View.FormRegistry;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[Form(typeof(PasswordTextBox))]
	class PasswordTextBoxForm : LoginTextBoxForm<PasswordTextBox>
	{
		public PasswordTextBoxForm(PasswordTextBox element) : base(element) { }
	}
}
