/*
 * Holds the choices for connecting the debugger: local or remote, plus a URL and password for
 * remote. CollectControls binds each control to a property through Get/Set lambdas. It adds the
 * URL and password fields only when ConnectTo is Remote at the time the controls are collected.
 * The defaults are Local, a preset URL and an empty password, so remote mode blocks on validation
 * until a password is entered.
 */
using System.Security;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Microflows.Debugger
{
	internal class ConnectDebuggerForm : DefaultFormSpec
	{
		public ConnectDebuggerForm()
		{
			this.Url = "https://www.example.com/debugger/";
			// The password starts as an empty SecureString rather than null, so the IsNullOrEmpty
			// validation reports a blocking error instead of failing.
			this.Password = SecureStringUtil.ToSecureString(string.Empty);
			this.ConnectTo = ConnectionMode.Local;
		}

		public ConnectionMode ConnectTo { get; private set; }

		public string Url { get; private set; }

		public SecureString Password { get; private set; }

		public override string Title
		{
			get { return "Connect Debugger"; }
		}

		public override int Width
		{
			get { return 512; }
		}

		public override int ControlMargin
		{
			get { return 80; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddRadioButtonsEnum<ConnectionMode>("Connect to", true, null)
				.Get(() => ConnectTo)
				.Set(v => { ConnectTo = v; });

			// The branch follows ConnectTo's value when this method runs, so Local shows only an
			// explanatory label.
			switch (this.ConnectTo)
			{
				case ConnectionMode.Local:
					grp.AddLabel("Connecting to a local server will use the settings of the currently opened project.")
						.IndentControlMargin();
					break;
				case ConnectionMode.Remote:
					grp.AddLabel("NOTE: All breakpoints will be disabled when connecting to a remote server. You can enable or add breakpoints after connecting.")
						.IndentControlMargin();

					grp.AddTextBox("URL")
						.Get(() => this.Url)
						.Set(v => { this.Url = v; })
						.Validate(() => ValidateUrl(this.Url));

					grp.AddPasswordTextBox("Password", false)
						.Get(() => this.Password)
						.Set(v => { this.Password = v; })
						.Validate(() => this.Password.IsNullOrEmpty() ? Validation.BlockingError("The password cannot be empty.") : null);
					break;
			}
		}

		private static Validation ValidateUrl(string url)
		{
			// Only the exact empty string gets this message; a relative value such as "/debugger/"
			// reaches the absolute-URI check and gets "not valid".
			if (url == "")
			{
				return Validation.BlockingError("The URL cannot be empty.");
			}
			else if (!System.Uri.IsWellFormedUriString(url, System.UriKind.Absolute))
			{
				return Validation.BlockingError("The URL is not valid.");
			}

			// A null Validation means the URL passed both checks.
			return null;
		}
	}
}
