/*
 * Checks whether the project file is listed among the index conflicts and, if it is, describes the
 * conflict with the ours and theirs file paths and a conflict type. Matching compares only the
 * project file's name with the path of whichever side of the conflict is present. The conflict
 * type follows from the operation the repository is in the middle of.
 */
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections; // KeyValuePair deconstruction on net48
using Zenranix.Common;
using System.IO;
using System.Linq;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.Status;


namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitGetFileConflictInfoAction : IGitGetFileConflictInfoAction
    {
        public Option<FileConflictInfo> Execute(IRepository repository, string projectFilePath)
        {
            var projectFileName = Path.GetFileName(projectFilePath);
            // A side is null when the file is absent in that version, so ours, theirs and ancestor
            // are tried in that order. SingleOrDefault throws if more than one conflict matches.
            var projectFileConflict = repository.Index.Conflicts.SingleOrDefault(c => (c.Ours ?? c.Theirs ?? c.Ancestor)?.Path == projectFileName);

            if (projectFileConflict != null)
            {
                var (_, oursFilePath, theirsFilePath) = GitUtils.GetConflictedMprsFilePaths(projectFilePath);
                var conflictType = GetConflictType(repository.Info.CurrentOperation);

                return new FileConflictInfo(oursFilePath, theirsFilePath, conflictType);
            }

            return Option.None;
        }

        /// <summary>
        /// A merge or rebase-merge in progress maps to Theirs. Any other operation, including none,
        /// maps to Ours.
        /// </summary>
        private ConflictType GetConflictType(CurrentOperation currentOperation)
        {
            switch (currentOperation)
            {
                case CurrentOperation.Merge:
                case CurrentOperation.RebaseMerge:
                    return ConflictType.Theirs;
                default:
                    return ConflictType.Ours;
            }
        }
    }
}
