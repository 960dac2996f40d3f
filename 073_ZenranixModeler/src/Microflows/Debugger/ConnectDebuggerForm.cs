/*
 * Describes the Connect Debugger dialog, which asks whether to connect to the local server or a
 * remote one and, for a remote server, collects a URL and a password. The form engine reads and
 * writes the three properties through the Get and Set delegates registered in CollectControls. The
 * Validate delegates return blocking errors for an empty or malformed URL or an empty password.
 * Which fields appear depends on ConnectTo at the time the controls are collected, and it starts
 * as Local.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	internal class ConnectDebuggerForm : DefaultFormSpec
	{
		public ConnectDebuggerForm()
		{
			this.Url = "https://www.example.com/debugger/";
			this.Password = SecureStringUtil.ToSecureString(string.Empty);
			this.ConnectTo = ConnectionMode.Local;
		}

		public ConnectionMode ConnectTo { get; private set; }

		public string Url { get; private set; }

		public System.Security.SecureString Password { get; private set; }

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
			// The radio group writes the chosen mode back to ConnectTo, which the switch below
			// reads to pick the remaining controls.
			grp.AddRadioButtonsEnum<ConnectionMode>(
					"Connect to",
					true,
					null,
					0)
				.Get(() => this.ConnectTo)
				.Set(v => this.ConnectTo = v);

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
						.Set(v => this.Url = v)
						.Validate(() => ValidateUrl(this.Url));

					grp.AddPasswordTextBox("Password", false)
						.Get(() => Password)
						.Set(v => this.Password = v)
						.Validate(() => SecureStringUtil.IsNullOrEmpty(this.Password) ? Validation.LegacyBlockingError("The password cannot be empty.") : null);
					break;
			}
		}

		/// <summary>
		/// Returns null when the URL passes. Only absolute URIs pass the second check, so a
		/// relative path such as /debugger/ is reported as not valid.
		/// </summary>
		private static Validation ValidateUrl(string url)
		{
			if (url == "")
				return Validation.LegacyBlockingError("The URL cannot be empty.");

			if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
				return Validation.LegacyBlockingError("The URL is not valid.");

			return null;
		}
	}
}
