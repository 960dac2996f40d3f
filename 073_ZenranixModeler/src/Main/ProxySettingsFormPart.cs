/*
 * Holds editable copies of the proxy user name and password, binds them to controls, and writes
 * them back on OK. The password is decrypted into a SecureString when the part is constructed and
 * encrypted again when saved.
 */
using System.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Main
{
	public class ProxySettingsFormPart
	{
		private readonly ModelerSettings settings;
		/// <summary>
		/// Starts false for every new part and is never written to the settings, so it does not
		/// persist.
		/// </summary>
		private bool showProxyPassword;
		private string proxyUserName;
		private SecureString proxyPassword;

		public ProxySettingsFormPart(ModelerSettings settings)
		{
			this.settings = settings;
			showProxyPassword = false;
			proxyUserName = settings.ProxyUserName;
			proxyPassword = CredentialProtection.DecryptToSecureString(settings.EncryptedProxyPassword);
		}

		public void CollectControls(IGroup grp)
		{
			var proxyCfgGroup = grp.AddGroupBox("Proxy server");
			proxyCfgGroup.AddTextBox("User name")
				.Get(() => proxyUserName)
				.Set(v => proxyUserName = v);
			// The password box receives showProxyPassword's value at the moment the controls are
			// collected.
			proxyCfgGroup.AddPasswordTextBox("Password", showProxyPassword)
				.Get(() => proxyPassword)
				.Set(v => proxyPassword = v);
			proxyCfgGroup.AddCheckBox("Show password")
				.Get(() => showProxyPassword)
				.Set(v => showProxyPassword = v)
				.IndentControlMargin();
		}

		public void OnOKPressed()
		{
			settings.ProxyUserName = proxyUserName;
			// The password is stored only in encrypted form; the plain SecureString stays in this
			// part.
			settings.EncryptedProxyPassword = CredentialProtection.Encrypt(proxyPassword);
		}
	}
}
