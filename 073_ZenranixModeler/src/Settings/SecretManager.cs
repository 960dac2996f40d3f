/*
 * Stores project secrets encrypted in the modeler settings, in a dictionary looked up by the
 * project's file path and keyed by SecretManagerKey.ToString(). GetValue decrypts into a
 * SecureString. SetValue encrypts, or removes the entry when given null.
 */
using System.Collections.Generic;
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Settings
{
    [Service]
    public class SecretManager : ISecretManager
    {
        private readonly IDataProtector dataProtector;
        private readonly IModelerSettingsManager modelerSettingsManager;

        public SecretManager(IDataProtector dataProtector, IModelerSettingsManager modelerSettingsManager)
        {
            this.dataProtector = dataProtector;
            this.modelerSettingsManager = modelerSettingsManager;
        }
        
        /// <summary>
        /// Returns null for a null project. GetValue turns that into a null result, and SetValue
        /// into an exception.
        /// </summary>
        private Dictionary<string, string> Secrets(IProject project) => project == null ? null : modelerSettingsManager.Settings.GetSecrets(project.FilePath);

        public SecureString GetValue(IProject project, SecretManagerKey key)
        {
            var encryptedValue = Secrets(project)?.GetOrDefault(key.ToString());
            return encryptedValue == null ? 
                null : dataProtector.DecryptToSecureString(encryptedValue);
        }

        public void SetValue(IProject project, SecretManagerKey key, [CanBeNull] SecureString value)
        {
            // Unlike GetValue, a null project here is an error rather than a null result.
            if (project == null) throw new System.ArgumentNullException(nameof(project));
            
            var settings = Secrets(project);
            if (settings == null) throw new System.InvalidOperationException("Setting a secret value is not possible, because the secrets for this project are null.");
                
            if (value == null)
                settings.Remove(key.ToString());
            else
                settings[key.ToString()] = dataProtector.Encrypt(value);
        }
    }
}
