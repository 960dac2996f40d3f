/*
 * Credential prompt for a site that requests authentication. It shows the site's root URL and,
 * when given, its realm, and collects a username and a password held as a SecureString. Setting
 * ShowErrorLabel adds an authentication-failed notice above the inputs.
 */
using Zenranix.Modeler.UIFramework;
using System.Text;

using System.Security;
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class LoginEditor : DefaultFormSpec
	{
		private const string AUTHENTICATION_FAILED = "Authentication failed. Please try again!";

		private readonly Uri canonicalRootUrl;
		private readonly string realm;

		public string Username { get; internal set; } = string.Empty;
		public SecureString Password { get; internal set; } = SecureStringUtil.ToSecureString(string.Empty);

		public LoginEditor(Uri canonicalRootUrl, string realm)
		{
			this.canonicalRootUrl = canonicalRootUrl;
			this.realm = realm;
		}

		public bool ShowErrorLabel { get; set; }

		public override string Title => "Authentication required";
		public override int Width => 500;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var messageText = new StringBuilder($"{canonicalRootUrl} is requesting your username and password.");
			// The realm text is appended only when it is non-empty, quoted as the site's message.
			if (!string.IsNullOrEmpty(realm))
				messageText.Append(" The site says: \"" + realm + "\"");
			grp.AddLabel(messageText.ToString());
			if (ShowErrorLabel)
				grp.AddLabel(AUTHENTICATION_FAILED);
			grp.AddTextBox("Username").Get(() => Username).Set(v => Username = v);
			grp.AddPasswordTextBox("Password").Get(() => Password).Set(v => Password = v);
		}

		/// <summary>
		/// OK is refused while the username is empty; an empty password is accepted.
		/// </summary>
		public override bool OnOKPressed()
		{
			return !string.IsNullOrEmpty(Username);
		}
	}
}
