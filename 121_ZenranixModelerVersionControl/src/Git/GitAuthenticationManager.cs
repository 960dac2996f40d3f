/*
 * Supplies Git credentials for LibGit2Sharp operations and for callers that need a plain
 * NetworkCredential. CreateCredentialsProvider returns a handler closure that tries several
 * sources in turn: URIs with embedded credentials, Windows default credentials, Zenranix-hosted
 * temporary tokens, and finally a stored or user-entered username and password. Credentials live
 * in two places: the persistent user credential store and an in-memory CredentialCache kept by
 * this instance. Hosted tokens go only into the cache, while user-entered credentials go into the
 * cache and, if the user asks, into the store. ClearCredentials removes an entry from both places,
 * which forces a new token fetch or a new prompt on the next request.
 */
using LibGit2Sharp.Handlers;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Main;
using System.Net;
using System;
using System.Linq;
using System.Collections.Generic;


namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    internal class GitAuthenticationManager : IGitAuthenticationManager
    {
        /// <summary>
        /// Used as the auth-type key for every cache Add, GetCredential and Remove, so all three
        /// must use the same value or entries will not be found.
        /// </summary>
        private const string CACHE_AUTHENTICATION_TYPE = "Basic";
        private readonly IVersionControlAuthenticationUI authenticationUI;
        private readonly IUserCredentialStore credentialStore;
        private readonly ISprintrProjectManager sprintrProjectManager;
        private readonly IGitRepositoryServiceConnector repositoryService;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly ILogger logger;

        /// <summary>
        /// Kept in memory by this instance and shared by every handler it creates, so a token or
        /// answer cached by one Git operation is reused by later ones.
        /// </summary>
        private readonly CredentialCache credentialCache = new CredentialCache();

        public GitAuthenticationManager(IVersionControlAuthenticationUI authenticationUI, IUserCredentialStore credentialStore, ISprintrProjectManager sprintrProjectManager, IGitRepositoryServiceConnector repositoryService, ILogManager logManager, IModelerSettingsManager modelerSettingsManager)
        {
            this.authenticationUI = authenticationUI;
            this.credentialStore = credentialStore;
            this.sprintrProjectManager = sprintrProjectManager;
            this.repositoryService = repositoryService;
            this.modelerSettingsManager = modelerSettingsManager;

            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// The returned handler keeps throttleAttempt, formUserName and tokenRefreshed across its
        /// calls, so a new provider should be created for each operation that needs fresh retry
        /// counting.
        /// </summary>
        public CredentialsHandler CreateCredentialsProvider(int maxThrottleAttempts, bool isAutoTriggeredMode = false)
        {
            var throttleAttempt = 0;
            var formUserName = string.Empty;
            var tokenRefreshed = false;

            return (url, fromUrl, types) =>
            {
                // A URL that is not absolute returns null instead of credentials.
                if (!Uri.TryCreate(url, UriKind.Absolute, out var remoteUri))
                {
                    return null;
                }

                // A URL that already carries user:password returns null, so nothing is supplied on
                // top of it.
                if (UriContainsCredentials(remoteUri))
                {
                    return null;
                }

                // Use default credentials if enabled and the remote supports them
                if (modelerSettingsManager.Settings.EnableGitDefaultAuth && System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows) && types.HasFlag(SupportedCredentialTypes.Default))
                {
                    return new DefaultCredentials();
                }

                // Hosted credentials are offered at most maxThrottleAttempts times, then dropped
                // once so a fresh token is fetched; after that the handler gives up.
                if (sprintrProjectManager.IsZenranixHostedProject(remoteUri) && ++throttleAttempt > maxThrottleAttempts)
                {
                    if (tokenRefreshed)
                    {
                        return null;
                    }
                    tokenRefreshed = true;
                    throttleAttempt = 0;
                    ClearCredentials(remoteUri);
                }

                // Hosted URIs are handled by the token path. On-premises URIs fall through to it
                // by ref, so the throttle count and the prefilled username persist in the closure.
                return HandleSprintrGitAuthentication(remoteUri, isAutoTriggeredMode)
                       ?? HandleOnPremisesGitAuthentication(remoteUri, maxThrottleAttempts, ref throttleAttempt, ref formUserName);
            };
        }

        /// <summary>
        /// Returns null for URIs that are not hosted. Otherwise it prefers a stored or cached
        /// credential and only then requests a temporary token for the project.
        /// </summary>
        private Credentials HandleSprintrGitAuthentication(Uri remoteUri, bool isSilentTokenRetrieval)
        {
            if (!sprintrProjectManager.IsZenranixHostedProject(remoteUri))
            {
                return null;
            }

            if (TryGetCredentialsFromStore(remoteUri).TryGetValue(out var credential))
            {
                return new UsernamePasswordCredentials { Username = credential.UserName, Password = credential.Password };
            }

            var sprintrProject = ObjectUtil.ThrowIfNull(sprintrProjectManager.GetSprintrProject(remoteUri));
            var accessInfo = ObjectUtil.ThrowIfNull(repositoryService.GetTemporaryGitAccessInfo(sprintrProject.ProjectID, isSilentTokenRetrieval));

            LoggerUtil.Trace(logger, "Git credentials resolved using temporary token.");

            // Don't store credentials in store, use credentials cache instead
            credentialCache.Add(remoteUri, CACHE_AUTHENTICATION_TYPE, new NetworkCredential(accessInfo.Credentials.Username, accessInfo.Credentials.Password));

            return new UsernamePasswordCredentials
            {
                Username = accessInfo.Credentials.Username,
                Password = accessInfo.Credentials.Password
            };
        }

        /// <summary>
        /// Stored or cached credentials are offered until the shared counter passes
        /// maxThrottleAttempts. They are then removed, and their username is kept to prefill the
        /// prompt.
        /// </summary>
        private Credentials HandleOnPremisesGitAuthentication(Uri targetUri, int maxThrottleAttempts, ref int throttleAttempt, ref string formUserName)
        {
            // Check if we already have authentication details for the requested target
            if (TryGetCredentialsFromStore(targetUri).TryGetValue(out var credential))
            {
                if (++throttleAttempt <= maxThrottleAttempts)
                {
                    return new UsernamePasswordCredentials { Username = credential.UserName, Password = credential.Password };
                }
                else
                {
                    throttleAttempt = 0;
                    formUserName = credential.UserName;
                    // No longer use these credentials
                    ClearCredentials(targetUri);
                }
            }

            // Ask the user for credentials.
            var result = authenticationUI.AskForCredentials(formUserName, targetUri.ToString(), true);
            // User cancelled
            if (result?.Credentials == null)
            {
                return null;
            }

            // Cache the result for the next request
            var credentials = result.Credentials;
            formUserName = credentials.UserName;
            credentialCache.Add(targetUri, CACHE_AUTHENTICATION_TYPE, credentials);

            // Store credentials for next session if user asked us to
            if (result.StoreCredentials)
            {
                // A failed save is only logged. The credentials are still cached and returned for
                // this session.
                var storeResult = credentialStore.Save(targetUri, credentials.UserName, credentials.Password);
                if (storeResult.Failed)
                {
                    LoggerUtil.Warn(logger, string.Format("Unable to store user credentials: {0}", storeResult.ErrorMessage), storeResult.Exception);
                }
            }

            return new UsernamePasswordCredentials
            {
                Username = credentials.UserName,
                Password = credentials.Password
            };
        }

        /// <summary>
        /// Serves callers outside LibGit2Sharp using the same sources as the handler, but without
        /// throttling or prompting the user.
        /// </summary>
        public Option<NetworkCredential> TryGetCredential(Uri remoteUri, bool isSilentRetrieval)
        {
            if (UriContainsCredentials(remoteUri))
            {
                LoggerUtil.Trace(logger, "Uri already containing git credentials.");
                return Option.None;
            }

            // The as cast gives null when the token path returns null, so non-hosted URIs go on to
            // the store lookup.
            var sprintrTokenCredentials = HandleSprintrGitAuthentication(remoteUri, isSilentRetrieval) as UsernamePasswordCredentials;
            if (sprintrTokenCredentials != null)
            {
                return new NetworkCredential(sprintrTokenCredentials.Username, sprintrTokenCredentials.Password);
            }

            return TryGetCredentialsFromStore(remoteUri);
        }

        /// <summary>
        /// The persistent store takes precedence. The in-memory cache is consulted only when the
        /// store load fails.
        /// </summary>
        private Option<NetworkCredential> TryGetCredentialsFromStore(Uri remoteUri)
        {
            NetworkCredential credential;

            var result = credentialStore.Load(remoteUri);
            if (result.Successful)
            {
                credential = result.Value;
                LoggerUtil.Trace(logger, "Git credentials retrieved from credentials store.");
            }
            else
            {
                // CredentialCache.GetCredential returns null when there is no entry for this URI
                // and auth type.
                credential = credentialCache.GetCredential(remoteUri, CACHE_AUTHENTICATION_TYPE);
                LoggerUtil.Trace(logger, "Git credentials retrieved from credentials cache.");
            }

            return Option.From(credential);
        }

        private bool UriContainsCredentials(Uri uri)
        {
            return !string.IsNullOrEmpty(uri.UserInfo) && uri.UserInfo.Contains(":");
        }

        /// <summary>
        /// Strings that do not parse as absolute URIs are silently ignored.
        /// </summary>
        public void ClearCredentials(string remoteEndpoint)
        {
            if (!Uri.TryCreate(remoteEndpoint, UriKind.Absolute, out var targetUri))
            {
                return;
            }
            ClearCredentials(targetUri);
        }

        /// <summary>
        /// Removes the entry from both the cache and the store, so the next lookup finds nothing
        /// and falls through to a token request or a prompt.
        /// </summary>
        private void ClearCredentials(Uri remoteUri)
        {
            credentialCache.Remove(remoteUri, CACHE_AUTHENTICATION_TYPE);
            credentialStore.Remove(remoteUri);
        }
    }
}
