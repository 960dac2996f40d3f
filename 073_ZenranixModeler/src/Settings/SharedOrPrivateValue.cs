/*
 * Abstract base for a setting value whose text is obtained through a secret manager and key.
 * GetDisplayValue gives the form meant for showing, and subclasses decide whether the arguments
 * are used.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "SharedOrPrivateValue", SdkName = "Settings$SharedOrPrivateValue")]
    public abstract class SharedOrPrivateValue : DocumentObject<IDocumentObject>
    {
        public abstract string GetValue(ISecretManager secretManager, SecretManagerKey key);
        public abstract string GetDisplayValue(ISecretManager secretManager, SecretManagerKey key);

        protected SharedOrPrivateValue(IDocumentObject container) : base(container)
        {
        }
    }
}
