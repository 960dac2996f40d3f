/*
 * Loads private Git settings, either with a repository through LoadInteractive or without one
 * through Load. It also saves a user name and email. Each call returns its value, or Nothing for a
 * save, otherwise a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using static Zenranix.Modeler.Utility.Result;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    internal interface IGitSettingsManager
    {
        Result<GitPrivateVersionControlSettings, VersionControlError> LoadInteractive(IRepository repository);
        Result<GitPrivateVersionControlSettings, VersionControlError> Load();
        Result<Nothing, VersionControlError> Save(string username, string email);
    }
}
