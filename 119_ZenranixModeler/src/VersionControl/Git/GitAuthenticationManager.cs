/*
 * Supplies LibGit2Sharp credential callbacks that take credentials from a persistent user
 * credential store, then from an in-memory CredentialCache, and otherwise from a login form. Each
 * handler keeps its own attempt counter and last username across calls, so saved credentials that
 * keep being rejected are cleared and the user is asked again. ClearCredentials removes an
 * endpoint from both the cache and the store.
 */
using System;
using System.Net;
using JetBrains.Annotations;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    internal class GitAuthenticationManager : IGitAuthenticationManager
    {
        /// <summary>
        /// Authentication-type key for the CredentialCache. Add, GetCredential and Remove must all
        /// use the same value, or entries will not be found.
        /// </summary>
        private const string CACHE_AUTHENTICATION_TYPE = "Basic";

        [NotNull] private readonly IVersionControlAuthenticationUI authenticationUI;

        [NotNull] private readonly IUserCredentialStore credentialStore;

        [NotNull] private readonly CredentialCache credentialCache = new CredentialCache();

        [NotNull] private readonly ILogger logger;

        public GitAuthenticationManager(
            [NotNull] IVersionControlAuthenticationUI authenticationUI,
            [NotNull] IUserCredentialStore credentialStore,
            [NotNull] ILogManager logManager)
        {
            this.authenticationUI = authenticationUI;
            this.credentialStore = credentialStore;
            logger = logManager.GetCurrentClassLogger();
        }

        public CredentialsHandler CreateCredentialsProvider(int maxThrottleAttempts)
        {
            // Both locals are captured by the lambda, so they persist across every callback made
            // through this handler. With maxThrottleAttempts 2, calls one and two return the saved
            // credential. Call three sees the counter at 3, resets it to 0, clears the saved entry
            // and shows the form.
            var throttleAttempt = 0;
            var formUserName = string.Empty;
            return (url, usernameFromUrl, types) =>
            {
                var uri = new Uri(url);
                // A URL that already carries user:password makes the handler return null without
                // touching the store, the cache or the form.
                if (!string.IsNullOrEmpty(uri.UserInfo) && uri.UserInfo.Contains(":"))
                {
                    return null;
                }
                // The store takes priority; the cache is consulted only when loading from the
                // store fails.
                var loadResult = credentialStore.Load(uri);
                var credential = loadResult.Successful
                    ? loadResult.Value
                    : credentialCache.GetCredential(uri, CACHE_AUTHENTICATION_TYPE);
                if (credential != null)
                {
                    if (++throttleAttempt <= maxThrottleAttempts)
                    {
                        return new UsernamePasswordCredentials
                        {
                            Username = credential.UserName,
                            Password = credential.Password,
                        };
                    }

                    throttleAttempt = 0;
                    // Remembered so the form opens pre-filled with the rejected username.
                    formUserName = credential.UserName;
                    ClearCredentials(uri);
                }

                // Also reached when nothing was saved for this URI. A null result or null
                // credentials means the user supplied none, and null is returned.
                var result = authenticationUI.ShowCredentialsForm(formUserName, url, isHttps: true);
                if (result?.Credentials == null)
                {
                    return null;
                }
                var networkCredential = result.Credentials;
                formUserName = networkCredential.UserName;
                // Cached even when the user declines to store them, so later callbacks reuse them
                // and count against the throttle.
                credentialCache.Add(uri, CACHE_AUTHENTICATION_TYPE, networkCredential);

                if (result.StoreCredentials)
                {
                    var storeResult = credentialStore.Save(uri, networkCredential.UserName, networkCredential.Password);
                    // A failed save is only logged; the entered credentials are still returned.
                    if (storeResult.Failed)
                    {
                        LoggerUtil.Warn(
                            logger,
                            string.Format(Resources.UnableToStoreUserCredentialsWarning, storeResult.ErrorMessage),
                            storeResult.Exception
                        );
                    }
                }
                return new UsernamePasswordCredentials
                {
                    Username = networkCredential.UserName,
                    Password = networkCredential.Password,
                };
            };
        }

        public void ClearCredentials(string remoteEndpoint)
        {
            // Strings that are not absolute URIs are ignored silently.
            if (!Uri.TryCreate(remoteEndpoint, UriKind.Absolute, out var uri))
            {
                return;
            }
            ClearCredentials(uri);
        }

        private void ClearCredentials(Uri remoteUri)
        {
            credentialCache.Remove(remoteUri, CACHE_AUTHENTICATION_TYPE);
            credentialStore.Remove(remoteUri);
        }
    }
}
