/*
 * Registers the login-ID text box form, which inherits all its controls unchanged.
 */
using Zenranix.Modeler.Core.View.FormRegistry;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[Form(typeof(LoginIdTextBox))]
	class LoginIdTextBoxForm : LoginTextBoxForm<LoginIdTextBox>
	{
		public LoginIdTextBoxForm(LoginIdTextBox element) : base(element) { }
	}
}
