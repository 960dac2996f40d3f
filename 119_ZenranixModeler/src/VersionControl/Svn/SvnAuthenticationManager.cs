/*
 * Answers SharpSvn user-name/password prompts for a realm. It tries the hosted-project path first
 * and falls back to on-premises handling only when the realm is not hosted. The hosted path builds
 * credentials from the signed-in user name and access token. The on-premises path reuses or
 * prompts for credentials and keeps them in an in-memory cache keyed by realm. Either path writes
 * its choice into a SvnAuthenticationInfo, which PerformAuthentication copies into the prompt
 * arguments or turns into a cancel. Returning the chosen credentials lets a caller pass them back
 * as previousCredentials on a later prompt, where the hosted path compares against them.
 */
using System;
using System.Net;
using Zenranix.Common.Util;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using SharpSvn.Security;

namespace Zenranix.Modeler.VersionControl.Svn
{
    [Service]
    internal class SvnAuthenticationManager : ISvnAuthenticationManager
    {
        /// <summary>
        /// Unhandled means the realm is not Zenranix hosted, which lets on-premises handling take
        /// over.
        /// </summary>
        private enum SvnAuthenticationResult
        {
            Unhandled,
            Success,
            Failure
        }

        /// <summary>
        /// Authentication-type key used for every cache lookup, add and remove, so each realm has
        /// exactly one cache slot.
        /// </summary>
        private const string CACHE_AUTH_TYPE = "Basic";

        private readonly ISprintrConnector sprintrConnector;
        private readonly ISignInManager signInManager;
        private readonly IVersionControlAuthenticationUI authenticationUI;
        private readonly IDialogs dialogs;
        private readonly ILogger logger;

        /// <summary>
        /// Lives as long as this service and is keyed by realm URI; only the on-premises path reads
        /// or writes it.
        /// </summary>
        private readonly CredentialCache credentialsCache = new CredentialCache();

        public SvnAuthenticationManager(
            ISprintrConnector sprintrConnector,
            ISignInManager signInManager,
            IVersionControlAuthenticationUI authenticationUI,
            IDialogs dialogs,
            ILogManager logManager)
        {
            this.sprintrConnector = sprintrConnector;
            this.signInManager = signInManager;
            this.authenticationUI = authenticationUI;
            this.dialogs = dialogs;
            this.logger = logManager.GetCurrentClassLogger();
        }

        public VersionControlCredentials PerformAuthentication(
            SvnUserNamePasswordEventArgs args,
            bool isFirstTime,
            Uri repositoryUri,
            VersionControlCredentials previousCredentials = null)
        {
            var svnAuthenticationInfo = new SvnAuthenticationInfo(isFirstTime, args.RealmUri, previousCredentials);

            var result = HandleSprintrSvnAuthentication(svnAuthenticationInfo);
            if (result == SvnAuthenticationResult.Unhandled)
            {
                result = HandleOnPremisesSvnAuthentication(svnAuthenticationInfo, repositoryUri);
            }

            // On success the handler has always set SvnCredentials. Its user name, password and
            // store flag go back to SharpSvn, and Save tells SharpSvn whether to persist them.
            if (result == SvnAuthenticationResult.Success)
            {
                args.UserName = svnAuthenticationInfo.SvnCredentials.Credentials.UserName;
                args.Password = svnAuthenticationInfo.SvnCredentials.Credentials.Password;
                args.Save = svnAuthenticationInfo.SvnCredentials.StoreCredentials;
            }
            else
            {
                LoggerUtil.Info(logger, $"PerformAuthentication. Result={result}");
                // Cancel stops SharpSvn from using this prompt. SvnCredentials stays null here
                // because neither failure path sets it, so null is returned.
                args.Cancel = true;
            }

            return svnAuthenticationInfo.SvnCredentials;
        }

        private SvnAuthenticationResult HandleSprintrSvnAuthentication(SvnAuthenticationInfo svnAuthenticationInfo)
        {
            if (!sprintrConnector.IsZenranixHostedProject(svnAuthenticationInfo.RealmUri))
            {
                return SvnAuthenticationResult.Unhandled;
            }

            var sprintrSvnCredentials = new VersionControlCredentials(
                signInManager.RetrieveUserName().ValueOrDefault(),
                signInManager.RetrieveAccessToken().ValueOrDefault());

            // Credentials are offered on the first prompt, or when they differ from those already
            // tried, for example after the user signed in again and got a new token. A repeat
            // prompt with identical credentials means they were rejected, so the user is told and
            // authentication fails instead of looping. A null previous value never counts as
            // equal, so it always leads to Success.
            if (svnAuthenticationInfo.IsFirstTime || !sprintrSvnCredentials.IsEqualTo(svnAuthenticationInfo.PreviousCredentials))
            {
                svnAuthenticationInfo.SvnCredentials = sprintrSvnCredentials;
                return SvnAuthenticationResult.Success;
            }

            dialogs.Info(
                "It appears that you do not have access to the Team Server for this project." + Environment.NewLine +
                "Note: if you changed your password recently, please sign out, sign in with the new password and " +
                "retry this operation.");
            return SvnAuthenticationResult.Failure;
        }

        // ReSharper disable once InconsistentNaming
        private SvnAuthenticationResult HandleOnPremisesSvnAuthentication(
            SvnAuthenticationInfo svnAuthenticationInfo,
            Uri repositoryUri)
        {
            // If SVN provides credentials the first time, check if the credentials are cached
            // If the credentials are cached we use that, otherwise we will request the user to enter them.
            var cachedCredentials = credentialsCache.GetCredential(svnAuthenticationInfo.RealmUri, CACHE_AUTH_TYPE);
            // A cached entry is reused silently only on the first prompt. A later prompt for the
            // same realm means that entry was rejected, so the user is asked again.
            if (svnAuthenticationInfo.IsFirstTime && cachedCredentials != null)
            {
                svnAuthenticationInfo.SvnCredentials = new VersionControlCredentials(cachedCredentials);
                return SvnAuthenticationResult.Success;
            }

            // The cached user name, if any, pre-fills the dialog, so a retry only needs a new
            // password.
            var initialUserName = cachedCredentials?.UserName;
            var svnCredentials = authenticationUI.AskForCredentials(initialUserName, repositoryUri.ToString(), true);
            // A null result means the dialog was dismissed without credentials.
            if (svnCredentials == null)
            {
                return SvnAuthenticationResult.Failure;
            }

            // CredentialCache.Add throws when an entry with the same URI and auth type already
            // exists, so the old entry is removed first.
            if (cachedCredentials != null)
            {
                credentialsCache.Remove(svnAuthenticationInfo.RealmUri, CACHE_AUTH_TYPE);
            }

            credentialsCache.Add(svnAuthenticationInfo.RealmUri, CACHE_AUTH_TYPE, svnCredentials.Credentials);
            svnAuthenticationInfo.SvnCredentials = svnCredentials;
            return SvnAuthenticationResult.Success;
        }
    }
}
