/*
 * Reads the Git user name and email, either from the general configuration or from one repository,
 * and writes the global user info.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    public interface IGitConfigurationWrapper
    {
        Result<(string UserName, string Email), VersionControlError> ReadCredentials();

        /// <summary>
        /// Needs a working directory to choose the repository.
        /// </summary>
        Result<(string UserName, string Email), VersionControlError> ReadCredentialsFromRepository(string workingDirectory);

        Result<Nothing, VersionControlError> WriteGlobalUserInfo(string username, string email);
    }
}
