/*
 * Immutable result of creating a deployment package. It holds the written package path and a
 * description, plus a versioning flag alongside a branch, commit and new version, any of which may
 * be null.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Deployment.Mda;

public class CreateMdaResult
{
    public CreateMdaResult(bool versioned, ILocalGitBranch? branch, ICommitInfo? commit, string? newVersion,
        string description, string mdaFilePath)
    {
        Versioned = versioned;
        Branch = branch;
        Commit = commit;
        NewVersion = newVersion;
        Description = description;
        MdaFilePath = mdaFilePath;
    }

    public bool Versioned { get; }

    public ILocalGitBranch? Branch { get; }

    public ICommitInfo? Commit { get; }

    public string? NewVersion { get; }

    public string Description { get; }

    public string MdaFilePath { get; }
}
