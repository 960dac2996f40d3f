/*
 * Lists every file whose staged or unstaged content differs from the HEAD commit's tree. Each
 * entry becomes a FileChange whose path is the change's repository path joined onto the project
 * directory.
 */
using Zenranix.Common;
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitGetChangesOnDiskAction : IGitGetChangesOnDiskAction
    {
        public Result<IReadOnlyList<FileChange>, VersionControlError> Execute(IRepository repo, string projectDirectory)
        {
            var changes = repo.Diff.Compare<TreeChanges>(
                    repo.Head.Tip.Tree,
                    DiffTargets.Index | DiffTargets.WorkingDirectory)
                .Select(c => FromTreeChange(c, projectDirectory))
                .ToList();

            return NewResult.Ok<IReadOnlyList<FileChange>>(changes);
        }

        private static FileChange FromTreeChange(TreeEntryChanges change, string projectDir)
        {
            var path = Path.Combine(projectDir, change.Path);
            // Untracked files count as added, alongside Added. Every other kind except Deleted,
            // for example Modified, leaves both flags false. The second FileChange argument is
            // always false here.
            var isAdded = change.Status == ChangeKind.Added || change.Status == ChangeKind.Untracked;
            var isDeleted = change.Status == ChangeKind.Deleted;

            return new FileChange(path, false, isAdded, isDeleted);
        }
    }
}
