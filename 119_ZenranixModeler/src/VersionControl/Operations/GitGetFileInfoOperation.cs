/*
 * Looks up a file's version in the Git repository that encloses it. It answers with the SHA of the
 * newest commit reachable from HEAD whose tree holds the file, or with an error result when no
 * such commit exists.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations.Results;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  public class GitGetFileInfoOperation : IGetFileInfoOperation
  {
    public Result<VersionedFileInfo, VersionControlError> Execute(string filePath)
    {
      // Discover returns null when no repository encloses the path, and its result is passed
      // through ThrowIfNull before use.
      string projectRootDir = Repository.Discover(filePath).ThrowIfNull<string>();
      string relativeFilePath = GitUtils.GetRelativeFilePath(filePath, projectRootDir);
      using (Repository repository = new Repository(projectRootDir))
      {
        // Commits are walked from HEAD, so a file present in HEAD yields HEAD's own SHA rather
        // than the commit that last changed it.
        Commit lastApplicableCommit = repository.Commits
                                                .FirstOrDefault(c => c.Tree[relativeFilePath] != null);
        return lastApplicableCommit == null
          ? (Result<VersionedFileInfo, VersionControlError>) NewResult.Error<VersionControlError>(new NoVersionedFileInfoError($"Could not retrieve the versioned file info for {(object) relativeFilePath}."))
          : (Result<VersionedFileInfo, VersionControlError>) NewResult.Ok(new VersionedFileInfo(Revision.Hash(lastApplicableCommit.Sha)));
      }
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (IGetFileInfoOperation), VersionControlSystem.Git);
  }
}
