/*
 * Central entry point for version control: it reads a project's versioning info, looks up
 * operations by system or by project directory, lists the systems offered for private use, and
 * updates temporary remote settings and credentials.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl;

public interface IVersionControlManager
{
    ProjectVersioningInfo GetProjectVersioningInfo(string projectFilePath);

    /// <summary>
    /// Each lookup comes in two forms, taking either a version control system or a project
    /// directory.
    /// </summary>
    TOperation GetOperation<TOperation>(IVersionControlSystem vcs)
        where TOperation : IVersionControlOperation;

    TOperation GetOperation<TOperation>(string projectDirectory)
        where TOperation : IVersionControlOperation;

    /// <summary>
    /// The Try forms return an Option, so callers must handle the empty case instead of receiving
    /// the operation directly.
    /// </summary>
    Option<TOperation> TryGetOperation<TOperation>(IVersionControlSystem vcs)
        where TOperation : IVersionControlOperation;

    Option<TOperation> TryGetOperation<TOperation>(string projectDirectory)
        where TOperation : IVersionControlOperation;

    /// <summary>
    /// Answers the same question as the lookups, but only as a bool.
    /// </summary>
    bool IsOperationSupported<TOperation>(IVersionControlSystem vcs)
        where TOperation : IVersionControlOperation;

    bool IsOperationSupported<TOperation>(string projectDirectory)
        where TOperation : IVersionControlOperation;

    /// <summary>
    /// The result is an Option, so a repository type need not map to any system.
    /// </summary>
    Option<IVersionControlSystem> GetVersionControlSystem(RepositoryType repositoryType);
    
    /// <summary>
    /// The default private system comes back through the out parameter; the list itself is
    /// read-only to callers.
    /// </summary>
    IReadOnlyList<IVersionControlSystem> GetSupportedPrivateVersionControlSystems(
        out IVersionControlSystem defaultPrivateVersionControlSystem);
    
    bool IsPrivateVersionControlEnabled();
    
    void UpdateTemporaryRemoteConfiguration(
        IVersionControlSystem versionControlSystem, string projectDirectoryPath);
    
    void FetchAndUpdateTemporaryRemoteCredentialsForSprintrProject(
        IVersionControlSystem versionControlSystem, string sprintrProjectId);
}
