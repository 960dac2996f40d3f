using System.Security;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The secrets of an app (e.g. a database password) kept for extensions: the IDE's own secret
    /// manager, for the app of the model an extension passes in.
    /// </summary>
    [Service]
    public class SecretManagerService : ISecretManagerService
    {
        private readonly Settings.ISecretManager secretManager;

        public SecretManagerService(Settings.ISecretManager secretManager)
        {
            this.secretManager = secretManager;
        }

        public SecureString GetValue(IModel model, SecretManagerKey key) =>
            secretManager.GetValue(((ExtensionModel)model).Project, new Settings.SecretManagerKey(key.Category, key.Identifier));

        public void SetValue(IModel model, SecretManagerKey key, SecureString value) =>
            secretManager.SetValue(((ExtensionModel)model).Project, new Settings.SecretManagerKey(key.Category, key.Identifier), value);
    }
}
