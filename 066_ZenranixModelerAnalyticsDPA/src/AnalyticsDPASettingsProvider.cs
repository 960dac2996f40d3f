/*
 * Serves the token-service and DPA endpoint settings from the injected configuration provider. The
 * client id and secret are stored as Base64 and decoded to UTF-8 text on every property read. A
 * missing, empty or malformed value comes back as an empty string, not an exception.
 */
using System;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class AnalyticsDPASettingsProvider : IAnalyticsDPASettingsProvider
    {
        private readonly IConfigurationProvider configurationProvider;
        
        private const string OktaEndPointSettingsName = "DpaTokenUrl";
        private const string OktaClientIdSettingsName = "DpaClient";
        private const string OktaClientSecretSettingsName = "DpaClientInfo";
        private const string DPAEndPointSettingsName = "DpaUrl";

        public AnalyticsDPASettingsProvider(IConfigurationProvider configurationProvider)
        {
            this.configurationProvider = configurationProvider;
        }

        /// <summary>
        /// Returned exactly as stored, with no Base64 decoding, unlike the client id and secret.
        /// </summary>
        public string OktaEndPoint => configurationProvider.GetSetting(OktaEndPointSettingsName);

        public string OktaClientId => DecodeBase64SettingsString(OktaClientIdSettingsName);

        public string OktaClientSecret => DecodeBase64SettingsString(OktaClientSecretSettingsName);

        public string DPAEndPoint => configurationProvider.GetSetting(DPAEndPointSettingsName);

        /// <summary>
        /// Returns empty text in three cases: the setting is null or empty, the value is not valid
        /// Base64 (FormatException), or it decodes to zero bytes. Only a non-empty decode yields
        /// text.
        /// </summary>
        private string DecodeBase64SettingsString(string settingsName)
        {
            var value = configurationProvider.GetSetting(settingsName);
            if (!string.IsNullOrEmpty(value))
            {
                try
                {
                    var bytes = Convert.FromBase64String(value);
                    if (bytes.Length != 0)
                        return System.Text.Encoding.UTF8.GetString(bytes);    
                }
                catch (FormatException)
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }
    }
}
