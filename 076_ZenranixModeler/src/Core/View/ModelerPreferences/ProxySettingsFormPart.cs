/*
 * Edits the proxy user name and password inside a settings dialog. The constructor copies the user
 * name and decrypts the stored password into a SecureString. The controls built in CollectControls
 * read and write these fields, and OnOKPressed copies them back into the settings object,
 * encrypting the password again.
 */
using System.Security;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Security;

namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
    public class ProxySettingsFormPart
    {
        private readonly IDataProtector dataProtector;
        private readonly ModelerSettings settings;

        private bool showProxyPassword;
        private string proxyUserName;
        private SecureString proxyPassword;

        public ProxySettingsFormPart(IDataProtector dataProtector, ModelerSettings settings)
        {
            this.dataProtector = dataProtector;
            this.settings = settings;

            // The password starts masked each time the part is created.
            showProxyPassword = false;
            proxyUserName = settings.ProxyUserName;
            proxyPassword = dataProtector.DecryptToSecureString(settings.EncryptedProxyPassword);
        }

        public void CollectControls(IGroup grp)
        {
            GroupBoxSpec group = grp.AddGroupBox("Proxy server (requires restart of Studio Pro)");
            group.AddTextBox("User name")
                .Get(() => proxyUserName)
                .Set(v => proxyUserName = v);
            group.AddPasswordTextBox("Password", showProxyPassword)
                .Get(() => proxyPassword)
                .Set(v => proxyPassword = v);
            group.AddCheckBox("Show password")
                .Get(() => showProxyPassword)
                .Set(v => showProxyPassword = v)
                .IndentControlMargin();
        }

        public void OnOKPressed()
        {
            settings.ProxyUserName = proxyUserName;
            // The password is encrypted and stored on every OK, whether or not it was changed in
            // the dialog.
            settings.EncryptedProxyPassword = dataProtector.Encrypt(proxyPassword);
        }
    }
}
