/*
 * Loads and saves the Git user name and email used for commits. LoadInteractive reads them for a
 * repository; if either is missing, it asks the user through a dialog and stores the answer in the
 * global Git configuration. Load reads the global values without prompting. Save first makes sure
 * a global configuration file exists and then writes both values. Errors come back as
 * VersionControlError results: the Git exception handler converts LibGit2Sharp exceptions, and a
 * resource message covers IO failures while creating the file.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    using System;
    using System.IO;
    using LibGit2Sharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl.Properties;

    [Service]
    class GitSettingsManager : IGitSettingsManager
    {
        readonly IDialogManager dialogManager;
        readonly IFileSystem fileSystem;
        readonly IGitConfigurationWrapper configurationWrapper;
        readonly IGitExceptionHandler gitExceptionHandler;

        public GitSettingsManager(
            IGitExceptionHandler gitExceptionHandler,
            IFileSystem fileSystem,
            IGitConfigurationWrapper configurationWrapper,
            IDialogManager dialogManager)
        {
            this.gitExceptionHandler = gitExceptionHandler;
            this.fileSystem = fileSystem;
            this.configurationWrapper = configurationWrapper;
            this.dialogManager = dialogManager;
        }

        public Result<GitPrivateVersionControlSettings, VersionControlError> LoadInteractive(IRepository repository)
        {
            var credentials = this.configurationWrapper.ReadCredentialsFromRepository(repository.Info.WorkingDirectory);
            if (credentials.IsError(out VersionControlError readError))
            {
                return NewResult.Error(readError);
            }
            var (username, email) = credentials.OkValue;

            // Null and empty count the same, and one missing value is enough to prompt for both.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(email))
            {
                var dialogModel = new GitCommitInfoForm();
                // If the dialog is cancelled, the method returns an error and nothing is saved.
                if (!dialogManager.ShowEtoDialog(dialogModel))
                {
                    return NewResult.Error(new VersionControlError("Could not commit without username and email."));
                }

                username = dialogModel.Username;
                email = dialogModel.Email;

                // The entered values go to the global configuration, so later loads for any
                // repository without its own values find them.
                if (Save(username, email).IsError(out VersionControlError error))
                {
                    return NewResult.Error(error);
                }
            }

            // Returns the values that were read when both were present, or the entered ones after
            // a successful save.
            return NewResult.Ok(new GitPrivateVersionControlSettings { Username = username, Email = email });
        }

        public Result<GitPrivateVersionControlSettings, VersionControlError> Load()
        {
            try
            {
                var credentials = this.configurationWrapper.ReadCredentials();
                if (credentials.IsError(out VersionControlError readError))
                {
                    return NewResult.Error(readError);
                }
                var (username, email) = credentials.OkValue;
                // Unlike LoadInteractive, this returns empty values as they are, without a prompt.
                return NewResult.Ok(new GitPrivateVersionControlSettings { Username = username, Email = email });
            }
            catch (LibGit2SharpException e)
            {
                return NewResult.Error(this.gitExceptionHandler.HandleException(e, "Failed to load credentials from Git config.", Option.None));
            }
        }

        public Result<Nothing, VersionControlError> Save(string username, string email)
        {
            // Creating the file first gives the global-level writes below a file to write to.
            Result<Nothing, VersionControlError> ensureConfigFileResult = EnsureGlobalConfigFileExists();
            if (ensureConfigFileResult.IsError(out VersionControlError error))
            {
                return NewResult.Error(error);
            }

            try
            {
                return this.configurationWrapper.WriteGlobalUserInfo(username, email);
            }
            catch (LibGit2SharpException e)
            {
                return NewResult.Error(this.gitExceptionHandler.HandleException(e, "Failed to save credentials to Git config.", Option.None));
            }
        }

        Result<Nothing, VersionControlError> EnsureGlobalConfigFileExists()
        {
            try
            {
                string userLocation = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                string configFileLocation = Path.Combine(userLocation, ".gitconfig");

                if (!this.fileSystem.FileExists(configFileLocation))
                {
                    // The profile folder is added to the file system's allowed paths only for the
                    // creation and is removed right after.
                    this.fileSystem.AddAllowedPath(userLocation);
                    this.fileSystem.CreateEmptyFile(configFileLocation);
                    this.fileSystem.RemoveAllowedPath(userLocation);
                }

                return NewResult.Ok();
            }
            catch (IOException e)
            {
                // Only IOException is caught here. The error keeps the full exception text as its
                // detail.
                return NewResult.Error(new VersionControlError(Resources.NoGlobalGitConfigFoundError, e.ToString()));
            }
        }
    }
}
