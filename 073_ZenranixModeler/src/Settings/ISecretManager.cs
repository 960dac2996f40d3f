/*
 * Reads and writes secrets per project and key as SecureString. A read may return null, and
 * writing null is accepted.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Settings
{
    public interface ISecretManager
    {
        [CanBeNull]
        SecureString GetValue(IProject project, SecretManagerKey key);

        void SetValue(IProject project, SecretManagerKey key, [CanBeNull] SecureString value);
    }
}
