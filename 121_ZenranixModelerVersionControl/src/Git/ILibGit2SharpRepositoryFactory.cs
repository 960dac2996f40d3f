/*
 * Opens a LibGit2Sharp IRepository for a given file path.
 */
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Git
{
    public interface ILibGit2SharpRepositoryFactory
    {
        IRepository OpenRepository(string filePath);
    }
}
