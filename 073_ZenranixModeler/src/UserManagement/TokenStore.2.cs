/*
 * Keeps the access and ID tokens in memory and persists only the refresh token, encrypted with
 * CredentialProtection, in the modeler settings. StoreCredentials records the lifetime and the
 * storage time from the injected clock. HasEnduringAccessToken uses those values to require at
 * least half the lifetime left, and an optional command-line cap on age can override that.
 * ClearCredentials empties all three tokens.
 */
using System;
using System.Security;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    class TokenStore : ITokenStore
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ModelerSettings modelerSettings;
        private readonly IDateTimeProvider dateTimeProvider;
        
        private const double HALF_LIFE_LEFT = 0.5;
        private int lifeTime;
        private readonly int? maxLifetimeFromOption;
        private DateTime storageTime;

        public TokenStore(IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            IDateTimeProvider dateTimeProvider)
        {
            this.dateTimeProvider = dateTimeProvider;
            modelerSettings = modelerSettingsManager.Settings;
            // A missing or non-numeric option value leaves maxLifetimeFromOption null, so no cap
            // applies.
            if (int.TryParse(optionProvider.Options.GetOptionValue<ShortenAccessTokenLifetimeOption>(), out var maxLifetime))
            {
                maxLifetimeFromOption = maxLifetime;
            }
        }

        public void StoreCredentials(SecureString accessToken,
            SecureString refreshToken,
            SecureString idToken,
            int expiresIn)
        {
            // The in-memory tokens are set before encryption. If encrypting throws, the new access
            // and ID tokens are already in place, while the settings, lifetime and storage time
            // keep their old values.
            AccessToken = accessToken;
            IdToken = idToken;
            string encryptedToken;
            try
            {
                encryptedToken = CredentialProtection.Encrypt(refreshToken);
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(logger, "Encrypting refresh token failed", e);
                throw;
            }
            
            modelerSettings.EncryptedRefreshToken = encryptedToken;
            modelerSettings.IsFirstTimeUser = false;
            lifeTime = expiresIn;
            storageTime = dateTimeProvider.UtcNow;
        }

        public SecureString AccessToken { get; private set; }
        public SecureString IdToken { get; private set; }

        // This function tells whether the access token will remain valid for some time. The actual token may expire even
        // a second after calling this function.
        public bool HasEnduringAccessToken => HasAccessTokenLifeLeft(HALF_LIFE_LEFT);

        /// <summary>
        /// Example: lifeTime 3600 with 2000 s elapsed gives 1600/3600 ≈ 0.44, below 0.5, so false;
        /// at exactly 1800 s the ratio is 0.5 and passes. With the cap set to 60, anything older
        /// than 60 s is false. A lifeTime of zero divides as double, giving -Infinity or NaN, and
        /// both fail the comparison.
        /// </summary>
        private bool HasAccessTokenLifeLeft(double partLeft)
        {
            if (AccessToken.IsNullOrEmpty())
            {
                return false;
            }

            var timeSinceStored = (dateTimeProvider.UtcNow - storageTime).TotalSeconds;

            if (maxLifetimeFromOption != null && timeSinceStored > maxLifetimeFromOption)
            {
                return false;
            }

            var lifeLeft = lifeTime - timeSinceStored;
            var partLeftActual = lifeLeft / lifeTime;
            return partLeftActual >= partLeft;
        }

        /// <summary>
        /// Decrypts on every read. An empty or null setting gives an empty SecureString. Bad Base64
        /// or a protection API error is logged and returns null instead of throwing.
        /// </summary>
        public SecureString RefreshToken
        {
            get
            {
                try
                {
                    return CredentialProtection.DecryptToSecureString(modelerSettings.EncryptedRefreshToken);
                }
                catch (Exception e)
                {
                    LoggerUtil.ErrorException(logger, "Decrypting refresh token failed", e);
                    return null;
                }
            }
        }

        public void ClearCredentials()
        {
            AccessToken = null;
            IdToken = null;
            // After this, RefreshToken yields an empty SecureString. The null AccessToken makes
            // HasEnduringAccessToken false before the stale lifetime fields are read.
            modelerSettings.EncryptedRefreshToken = "";
        }
    }
}
