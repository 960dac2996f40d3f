using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// Encapsulates information about a working copy.
/// </summary>
public class WorkingCopyInfo
{
    private readonly ILocalGitBranch branch;

    public string ProjectFilePath { get; }

    public IRemoteRepository RemoteRepository { get; }

    public WorkingCopyInfo(string projectFilePath, IRemoteRepository remoteRepository, ILocalGitBranch branch)
    {
        ProjectFilePath = projectFilePath;
        RemoteRepository = remoteRepository;
        this.branch = branch;
    }

    /// <summary>
    /// Returns a value indicating whether it matches the info about the other repository and branch.
    /// </summary>
    public bool IsInfoOf(IRemoteRepository otherRepository, Branches.IRevLine otherBranch)
    {
        // The static Equals handles nulls on either side before calling the instance Equals.
        var isSameRepository = Equals(otherRepository, RemoteRepository);
        var isSameBranch = Equals(otherBranch, branch);

        // Both repository and branch must match; the same branch in another repository is a
        // different working copy.
        return isSameRepository && isSameBranch;
    }
}
