/*
 * Defines the masked password box of a login form. The public constructor, given a language code,
 * chains to the private one and then turns the label on for that language through the undo
 * manager. The overrides supply the default label, input type, client widget type, CSS class and
 * help page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	/// <summary>
	/// The password box of a login form; the login button sends its value with the login id.
	/// </summary>
	[ModelClass("Forms", "PasswordTextBox", SdkName = "Pages$PasswordTextBox")]
	[SupportedOn(FeatureContext.Web)]
	public sealed class PasswordTextBox : LoginTextBox
	{
		[UsedImplicitly]
		public PasswordTextBox(IWidgetContainer container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => SetShowLabel(true, languageCode));
		}

		protected override string GetDefaultLabel() => "Password";

		protected override string GetInputType() => "password";

		protected override string GetClientWidgetType() => "mxui.widget.PasswordTextBox";

		protected override string GetWidgetTypeClass() => "mx-passwordtextbox";

		/// <summary>
		/// This constructor leaves the label as the base sets it; only the public constructor shows
		/// it.
		/// </summary>
		private PasswordTextBox(IWidgetContainer container) : base(container) { }

		public override string GetHelpPageName() => "password-text-box";
	}
}
