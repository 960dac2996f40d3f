/*
 * Copies a file's content as committed at the tip of HEAD into a new file at the destination path,
 * using the injected file system to create that file.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  internal class GitWriteBaseFileOperation : IWriteBaseFileOperation
  {
    private readonly IFileSystem fileSystem;


    public GitWriteBaseFileOperation(IFileSystem fileSystem)
    {
      this.fileSystem = fileSystem;
    }

    public Result Execute(string versionedFilePath, string destinationPath)
    {
      string projectRootDir = LibGit2Sharp.Repository.Discover(versionedFilePath).ThrowIfNull<string>();
      string relativeFilePath = GitUtils.GetRelativeFilePath(versionedFilePath, projectRootDir);
      using (LibGit2Sharp.Repository repository = new LibGit2Sharp.Repository(projectRootDir))
      {
        // The branch indexer resolves the repository-relative path in HEAD's tip tree, and peeling
        // the entry's target yields the blob whose bytes are copied.
        LibGit2Sharp.Blob fileContent = repository.Head[relativeFilePath].Target.Peel<LibGit2Sharp.Blob>();
        using (Stream stream = this.fileSystem.OpenNewFileForWriting(destinationPath))
          fileContent.GetContentStream().CopyTo(stream);
      }
      // Success is returned unconditionally; any exception from Git or the file system propagates
      // to the caller instead.
      return Result.Success();
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (IWriteBaseFileOperation), VersionControlSystem.Git);
  }
}
