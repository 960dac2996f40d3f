/*
 * Describes where a project upload goes, in three forms: a new Sprintr project still to be
 * created, an existing Sprintr project, or a repository on a private server. The base type holds
 * the target repository, the target branch and the commit message. Subclass constructors set the
 * targets through protected setters. No constructor sets CommitMessage, which stays publicly
 * settable.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl;

public abstract class UploadProjectInfo
{
    public abstract string ProjectName { get; }
    public IRemoteRepository? TargetRepository { get; protected set; }
    public IRemoteGitBranch TargetBranch { get; protected set; }
    public string CommitMessage { get; set; }
}

public class CreateNewSprintrProjectInfo : UploadProjectInfo
{
    public override string ProjectName { get; }
    public string? TemplateId { get; }
    /// <summary>
    /// Starts null and is publicly settable, unlike the read-only SprintrProject of the
    /// existing-project form.
    /// </summary>
    public SprintrConnector.ISprintrProject? SprintrProject { get; set; }
    public RepositoryType RepositoryType { get; }
    public IEnumerable<KeyValuePair<string, string>> Metadata { get; }

    public CreateNewSprintrProjectInfo(
        string projectName,
        RepositoryType repositoryType,
        string? templateId = null,
        IEnumerable<KeyValuePair<string, string>>? metadata = null)
    {
        ProjectName = projectName;
        RepositoryType = repositoryType;
        SprintrProject = null;
        // A null metadata argument becomes an empty collection, so Metadata is never null.
        Metadata = metadata ?? [];
        TargetRepository = null;
        // Both targets start null even though TargetBranch is declared non-nullable, and nothing
        // in this class sets them later.
        TargetBranch = null!;
        TemplateId = templateId;
    }
}

public class UseExistingSprintrProjectInfo : UploadProjectInfo
{
    public UseExistingSprintrProjectInfo(SprintrConnector.ISprintrProject sprintrProject, IRemoteRepository targetRepository,
                                         IRemoteGitBranch targetBranch)
    {
        TargetRepository = targetRepository;
        TargetBranch = targetBranch;
        SprintrProject = sprintrProject;
    }

    /// <summary>
    /// Read from the Sprintr project's Name on each access rather than stored.
    /// </summary>
    public override string ProjectName => SprintrProject.Name;
    public SprintrConnector.ISprintrProject SprintrProject { get; }
}

public class PrivateServerProjectInfo : UploadProjectInfo
{
    public PrivateServerProjectInfo(string projectName, IRemoteRepository targetRepository,
                                    IRemoteGitBranch targetBranch, bool hasEmptyRepo = true)
    {
        TargetRepository = targetRepository;
        TargetBranch = targetBranch;
        ProjectName = projectName;
        // HasEmptyRepo is true unless the caller passes false.
        HasEmptyRepo = hasEmptyRepo;
    }

    public override string ProjectName { get; }
    public bool HasEmptyRepo { get; }
}
