/*
 * Reads and writes the Git user.name and user.email values that make up a commit identity.
 * LoadInteractive reads them through the repository's configuration. If either value is missing or
 * blank, it asks the user in a dialog and writes the answers to the global config through Save.
 * Load and Save use only the global level, and both turn LibGit2Sharp exceptions into version
 * control errors.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Git.Settings;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git {
    internal interface IGitSettingsManager {
        Result<GitPrivateVersionControlSettings, VersionControlError> LoadInteractive(IRepository repository);

        Result<GitPrivateVersionControlSettings, VersionControlError> Load();

        Result<Nothing, VersionControlError> Save(string username, string email);
    }

    [Service]
    internal class GitSettingsManager : IGitSettingsManager {
        private const string NAME_KEY = "user.name";
        private const string EMAIL_KEY = "user.email";

        private readonly IGitExceptionHandler gitExceptionHandler;

        public GitSettingsManager(IGitExceptionHandler gitExceptionHandler) {
            this.gitExceptionHandler = gitExceptionHandler;
        }

        public Result<GitPrivateVersionControlSettings, VersionControlError> LoadInteractive(IRepository repository) {
            var usernameEntry = repository.Config.Get<string>(NAME_KEY);
            var emailEntry = repository.Config.Get<string>(EMAIL_KEY);

            string username;
            string email;

            // A missing entry for either key, or one that is empty after trimming, opens the
            // dialog; for example, a set user.name with no user.email still prompts for both
            // values.
            if (string.IsNullOrEmpty(usernameEntry?.Value.Trim()) || string.IsNullOrEmpty(emailEntry?.Value.Trim())) {
                var form = new GitCommitInfoForm();
                var dialogResult = form.ShowEtoDialog();
                // Cancelling the dialog returns an error instead of settings, which stops callers
                // such as the merge operation.
                if (!dialogResult) {
                    return NewResult.Error(new VersionControlError("Could not commit without username and email."));
                }

                username = form.Username;
                email = form.Email;

                // The entered values are written globally before returning, so later loads find
                // them; if the write fails, that error is returned and the entered values are
                // discarded.
                if (Save(username, email).IsError(out var saveError)) {
                    return NewResult.Error(saveError);
                }
            }
            else {
                // Values already present are returned exactly as stored, without trimming.
                username = usernameEntry.Value;
                email = emailEntry.Value;
            }

            return NewResult.Ok(new GitPrivateVersionControlSettings {
                Username = username,
                Email = email
            });
        }

        public Result<GitPrivateVersionControlSettings, VersionControlError> Load() {
            try {
                // Built with no repository file, so only configuration outside any repository is
                // read; missing entries leave the fields null instead of producing an error.
                using (var configuration = Configuration.BuildFrom(null)) {
                    var usernameEntry = configuration.Get<string>(NAME_KEY, ConfigurationLevel.Global);
                    var emailEntry = configuration.Get<string>(EMAIL_KEY, ConfigurationLevel.Global);
                    return NewResult.Ok(new GitPrivateVersionControlSettings {
                        Username = usernameEntry?.Value,
                        Email = emailEntry?.Value
                    });
                }
            } catch (LibGit2SharpException e) {
                return NewResult.Error(gitExceptionHandler.HandleException(e, "Failed to load credentials from Git config."));
            }
        }

        public Result<Nothing, VersionControlError> Save(string username, string email) {
            try {
                using (var configuration = Configuration.BuildFrom(null)) {
                    // Both keys go to the global level, so they apply to every repository for this
                    // user, not only the current one.
                    configuration.Set(NAME_KEY, username, ConfigurationLevel.Global);
                    configuration.Set(EMAIL_KEY, email, ConfigurationLevel.Global);
                    return NewResult.Ok();
                }
            } catch (LibGit2SharpException e) {
                return NewResult.Error(gitExceptionHandler.HandleException(e, "Failed to save credentials to Git config."));
            }
        }
    }
}
