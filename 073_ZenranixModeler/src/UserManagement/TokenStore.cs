/*
 * Keeps the current access and ID tokens in memory and the refresh token encrypted in the modeler
 * settings. StoreCredentials must run before the lifetime check means anything, because it records
 * the token lifetime and the storage time and then raises TokenRefreshed. HasEnduringAccessToken
 * compares elapsed time against that lifetime, and RefreshToken decrypts the stored value on every
 * read.
 */
using System;
using System.Security;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Security;

namespace Zenranix.Modeler.UserManagement
{
	[Service]
	internal class TokenStore : ITokenStore
	{
		private readonly ModelerSettings modelerSettings;
		private readonly IDateTimeProvider dateTimeProvider;
		private readonly IDataProtector dataProtector;
		private const double HALF_LIFE_LEFT = 0.5;
		private int lifeTime;
		private readonly int? maxLifetimeFromOption;

		private DateTime storageTime;

		public event Action TokenRefreshed;

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public TokenStore(IModelerSettingsManager modelerSettingsManager, IOptionProvider optionProvider, IDateTimeProvider dateTimeProvider, IDataProtector dataProtector)
		{
			this.dateTimeProvider = dateTimeProvider;
			this.dataProtector = dataProtector;
			modelerSettings = modelerSettingsManager.Settings;
			// A missing or non-numeric option value leaves the cap null, so no extra limit
			// applies.
			if (int.TryParse(optionProvider.Options.GetOptionValue<ShortenAccessTokenLifetimeOption>(), out var result))
			{
				maxLifetimeFromOption = result;
			}
		}

		public void StoreCredentials(SecureString accessToken, SecureString refreshToken, SecureString idToken, int expiresIn)
		{
			AccessToken = accessToken;
			IdToken = idToken;
			string encryptedRefreshToken;
			try
			{
				// Encryption failures are logged and rethrown. The settings and lifetime are then
				// left unchanged, but the in-memory tokens above have already been replaced.
				encryptedRefreshToken = dataProtector.Encrypt(refreshToken);
			}
			catch (Exception e)
			{
				LoggerUtil.ErrorException(logger, "Encrypting refresh token failed", e);
				throw;
			}

			modelerSettings.EncryptedRefreshToken = encryptedRefreshToken;
			modelerSettings.IsFirstTimeUser = false;
			lifeTime = expiresIn;
			storageTime = dateTimeProvider.UtcNow;
			this.TokenRefreshed?.Invoke();
		}

		public SecureString AccessToken { get; private set; }

		public SecureString IdToken { get; private set; }
		public bool HasEnduringAccessToken => HasAccessTokenLifeLeft(HALF_LIFE_LEFT);

		private bool HasAccessTokenLifeLeft(double partLeft)
		{
			if (SecureStringUtil.IsNullOrEmpty(AccessToken))
			{
				return false;
			}

			double storageTimeDiffSeconds = (dateTimeProvider.UtcNow - storageTime).TotalSeconds;
			if (maxLifetimeFromOption != null && storageTimeDiffSeconds > maxLifetimeFromOption.Value)
			{
				// The access token has exceeded the maximum lifetime, so it is no longer 'enduring'.
				return false;
			}

			// This is the fraction of lifetime remaining. With lifeTime 3600 and 1500 seconds
			// elapsed, (3600 - 1500) / 3600 is about 0.58, which passes the 0.5 threshold; at 1900
			// seconds it is about 0.47 and fails.
			return (double)(lifeTime - storageTimeDiffSeconds) / lifeTime >= partLeft;
		}

		public SecureString RefreshToken
		{
			get
			{
				try
				{
					// Any decryption failure is logged and yields null instead of an exception.
					return dataProtector.DecryptToSecureString(modelerSettings.EncryptedRefreshToken);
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
			modelerSettings.EncryptedRefreshToken = "";
		}
	}
}
