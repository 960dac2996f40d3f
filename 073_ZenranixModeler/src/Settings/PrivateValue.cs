/*
 * A value whose text is kept in the secret manager rather than in the model. GetValue looks the
 * secret up for the owning project and key, returning null when none exists, and GetDisplayValue
 * shows only whether it is set, never the secret itself.
 */
using System.Security;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    [Storage.ModelClass("Settings", "PrivateValue", SdkName = "Settings$PrivateValue")]
    public sealed class PrivateValue : SharedOrPrivateValue
    {
        public override string GetValue(ISecretManager secretManager, SecretManagerKey key)
        {
            SecureString secureStringValue = secretManager.GetValue(GetProject(), key);
            return secureStringValue == null
                ? null
                : SecureStringUtil.ToUnsecuredString(secureStringValue);
        }

        /// <summary>
        /// Calls GetValue, so displaying reads the secret to decide between the two labels.
        /// </summary>
        public override string GetDisplayValue(ISecretManager secretManager, SecretManagerKey key)
        {
            if (GetValue(secretManager, key) != null)
            {
                return "(private)";
            }

            return "(not specified)";
        }

        public PrivateValue(IDocumentObject container) : base(container)
        {
        }
    }
}
