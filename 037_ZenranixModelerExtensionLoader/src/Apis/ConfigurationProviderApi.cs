/*
 * Supplies extensions with two pieces of configuration: which services environment to target and
 * the proxy credentials from the modeler settings. TargetServices checks market restrictions first
 * and only then maps the environment stage. ProxyCredentials reads the settings anew on each get
 * and decrypts the stored password into a secure string.
 */
using System;
using System.Net;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    internal class ConfigurationProviderApi : IConfigurationProvider
    {
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IEnvironmentProvider environmentProvider;

        public ConfigurationProviderApi(IModelerSettingsManager modelerSettingsManager, IMarketRestrictions marketRestrictions, IEnvironmentProvider environmentProvider)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.marketRestrictions = marketRestrictions;
            this.environmentProvider = environmentProvider;
        }

        public ServicesEnvironment TargetServices
        {
            get
            {
                // A market restriction wins over the environment: when app store access is denied,
                // the stage is never looked at.
                if (marketRestrictions.AppStoreAccessDenied) return ServicesEnvironment.NoAppStoreAccess;

                switch (environmentProvider.DtapEnvironment)
                {
                    // D maps to Test and T to Staging, while A and P both map to Production, so
                    // acceptance uses production services.
                    case DtapEnvironment.D:
                        return ServicesEnvironment.Test;
                    case DtapEnvironment.T:
                        return ServicesEnvironment.Staging;
                    
                    case DtapEnvironment.A:
                    case DtapEnvironment.P:
                        return ServicesEnvironment.Production;

                    default:
                        // Any value outside the four known stages, such as an integer cast to the
                        // enum, throws rather than falling back to a default.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public NetworkCredential ProxyCredentials
        {
            get
            {
                ModelerSettings modelerSettings = modelerSettingsManager.Settings;
                // A new credential is built on every read, so changed proxy settings apply from
                // the next access.
                return new NetworkCredential(modelerSettings.ProxyUserName, CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedProxyPassword));
            }
        }
    }
}
