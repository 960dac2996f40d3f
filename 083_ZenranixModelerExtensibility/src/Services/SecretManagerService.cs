using System.Security;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The secrets of an app (e.g. a database password) kept for extensions. The secrets belong to the
    /// app model an extension passes in, which the IDE does not give extensions yet.
    /// </summary>
    [Service]
    public class SecretManagerService : ISecretManagerService
    {
        public SecureString GetValue(IModel model, SecretManagerKey key) => throw ExtensionServices.NoAppModel();

        public void SetValue(IModel model, SecretManagerKey key, SecureString value) => throw ExtensionServices.NoAppModel();
    }
}
