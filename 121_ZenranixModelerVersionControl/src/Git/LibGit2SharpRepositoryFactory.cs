/*
 * Opens a LibGit2Sharp repository at a path; callers own the returned repository and dispose it.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git;

[Service()]
public class LibGit2SharpRepositoryFactory : ILibGit2SharpRepositoryFactory
{
    public global::LibGit2Sharp.IRepository OpenRepository(string filePath)
    {
        return new global::LibGit2Sharp.Repository(filePath);
    }
}
