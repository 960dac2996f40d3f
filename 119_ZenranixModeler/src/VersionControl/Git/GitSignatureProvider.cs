using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
namespace Zenranix.Modeler.VersionControl.Git
{
    using System;
    using LibGit2Sharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl.Api;
    using Zenranix.Modeler.VersionControl.Git.Settings;

    /// <summary>
    /// Provides Git signatures based on the available strategy.
    /// </summary>
    [Service]
    class GitSignatureProvider : IGitSignatureProvider
    {
        readonly IGitSettingsManager gitSettingsManager;
        readonly ISignInManager signInManager;
        readonly ISprintrConnector sprintrConnector;

        public GitSignatureProvider(IGitSettingsManager gitSettingsManager, ISignInManager signInManager, ISprintrConnector sprintrConnector)
        {
            this.gitSettingsManager = gitSettingsManager;
            this.signInManager = signInManager;
            this.sprintrConnector = sprintrConnector;
        }

        /// <summary>
        /// Returns the current signer's signature: The Git user name and Email address that should be used to sign actions.
        /// </summary>
        /// <param name="repository">The repository for which the signature is retrieved.</param>
        /// <returns>The retrieved signature, if successful.</returns>
        public Result<Signature, VersionControlError> RetrieveCurrentUserSignature(IRepository repository)
        {
            // Sprintr projects sign with the signed-in account; every other repository uses the
            // Git configuration.
            if (sprintrConnector.IsSprintrProject(repository.Info.Path))
            {
                return this.FromSignInManager();
            }

            return this.FromGitSettings(repository);
        }

        /// <summary>
        /// The directory form that the 121 operations call: the same strategy, on the repository at
        /// the given directory; without a directory only the global Git settings are read.
        /// </summary>
        public Result<GitSignature, Api.Operations.Errors.VersionControlError> RetrieveCurrentUserSignature(string repositoryDirectory = "")
        {
            Result<Signature, VersionControlError> result;
            if (string.IsNullOrEmpty(repositoryDirectory))
            {
                var settings = gitSettingsManager.Load();
                result = settings.IsError
                    ? NewResult.Error(settings.ErrorValue)
                    : NewResult.Ok(new Signature(settings.OkValue.Username, settings.OkValue.Email, DateTimeOffset.UtcNow));
            }
            else
            {
                using (var repository = new Repository(repositoryDirectory))
                {
                    result = RetrieveCurrentUserSignature(repository);
                }
            }

            if (result.IsError)
            {
                return NewResult.Error(new Api.Operations.Errors.VersionControlError(result.ErrorValue.ErrorMessage, result.ErrorValue.ErrorDetails));
            }

            return NewResult.Ok(new GitSignature(result.OkValue.Name, result.OkValue.Email));
        }

        public Result<Nothing, Api.Operations.Errors.VersionControlError> CheckUserSignatureExists(string repositoryDirectory = "")
        {
            var result = RetrieveCurrentUserSignature(repositoryDirectory);
            return result.IsError ? NewResult.Error(result.ErrorValue) : NewResult.Ok();
        }

        Result<Signature, VersionControlError> FromGitSettings(IRepository repository)
        {
            // This can show a dialog when the user name or email is missing.
            var gitSettingsResult = gitSettingsManager.LoadInteractive(repository);

            if (gitSettingsResult.IsError)
            {
                return NewResult.Error(gitSettingsResult.ErrorValue);
            }

            var username = gitSettingsResult.OkValue.Username;
            var email = gitSettingsResult.OkValue.Email;

            // The commit time is taken now, in UTC, not when the commit is written.
            return NewResult.Ok(new Signature(username, email, DateTimeOffset.UtcNow));
        }

        Result<Signature, VersionControlError> FromSignInManager()
        {
            // A false result from SignIn stops the commit with an error; no signature is built.
            if (!signInManager.SignIn())
            {
                return NewResult.Error(new VersionControlError("You must be signed in to Zenranix to commit your changes."));
            }

            // For Sprintr Git remote projects the user needs to be signed in to Zenranix. So rather than configuring the global .gitconfig, we get this user info from the sign in manager.
            MxUserProfile userProfile = signInManager.RetrieveUserProfile().Value;
            // The profile's display name is used as the Git author name.
            return NewResult.Ok(new Signature(userProfile.DisplayName, userProfile.Email, DateTimeOffset.UtcNow));
        }
    }
}
