/*
 * Defines the username text box used for signing in. It is a LoginTextBox that gives its base
 * class the default label "Username", a client widget type and a CSS class.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[ModelClass("Forms", "LoginIdTextBox", SdkName = "Pages$LoginIdTextBox")]
	[SupportedOn(FeatureContext.Web)]
	public sealed class LoginIdTextBox : LoginTextBox
	{
		[UsedImplicitly]
		public LoginIdTextBox(IWidgetContainer container, string languageCode) : this(container)
		{
			// The label is switched on only for the given language code, wrapped in
			// UndoManager.JustDo like the sign-in button's caption.
			UndoManager.JustDo(this, () => SetShowLabel(true, languageCode));
		}

		protected override string GetDefaultLabel() => "Username";

		protected override string GetClientWidgetType() => "mxui.widget.LoginIdTextBox";

		protected override string GetWidgetTypeClass() => "mx-loginidtextbox";

		private LoginIdTextBox(IWidgetContainer container) : base(container) { }

		public override string GetHelpPageName() => "login-id-text-box";
	}
}
