/*
 * Turns on Git's core.longpaths option, which lets Git handle file paths longer than the usual
 * Windows limit. It works either on a working directory directly or on a project after checking
 * that the project is versioned with a supported system. Failures come back as version-control
 * errors.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Settings;

[Service, SuppressMessage("Code Quality", "IDE0051:Remove unused private members", Justification = "Used by dependency injection framework")]
public class GitLongFilePathSettingUpdater : IGitSettingsUpdater
{
    private IVersionControlManager versionControlManager;
    private IGitRepositoryService gitRepositoryService;
    private const string CONFIG_LONG_PATHS = "core.longpaths";

    public GitLongFilePathSettingUpdater(IVersionControlManager versionControlManager, IGitRepositoryService gitRepositoryService)
    {
        this.versionControlManager = versionControlManager;
        this.gitRepositoryService = gitRepositoryService;
    }

    /// <summary>
    /// Writes the boolean true into the configuration of the repository the working directory
    /// selects.
    /// </summary>
    public Result<Nothing, VersionControlError> UpdateSettings(string workingDirectory) => 
        gitRepositoryService.SetConfigValue(workingDirectory, CONFIG_LONG_PATHS, true);

    public Result<Nothing, VersionControlError> UpdateSettings(IProject? project)
    {
        if (project == null)
        {
            return NewResult.Error(new VersionControlError("Project should not be null."));
        }
        
        // The project's file path decides both the versioning check and the folder: a project file
        // in "C:\apps\shop" updates the repository there.
        if (versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersionedAndSupported(versionControlManager))
        {
            return UpdateSettings(Path.GetDirectoryName(project.FilePath)!);
        }

        // Unversioned projects and unsupported systems get the same error.
        return NewResult.Error(new VersionControlError("The project is not with a version control system or the system is not supported."));
    }
}
