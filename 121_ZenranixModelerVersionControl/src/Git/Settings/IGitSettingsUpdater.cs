using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    /// <summary>
    /// Both overloads apply the same settings, one given a directory and one given a project.
    /// </summary>
    [RegisterAll]
    public interface IGitSettingsUpdater
    {
        /// <param name="workingDirectory">working directory that will be updated with the settings</param>
        Result<Nothing, VersionControlError> UpdateSettings(string workingDirectory);

        /// <param name="project">project for which settings updates must be applied to</param>
        Result<Nothing, VersionControlError> UpdateSettings(IProject project);
    }
}
