using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Svn;
using System;
using ConflictType = Zenranix.Modeler.VersionControl.Api.Status.ConflictType;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class SvnGetFileConflictInfoAction : ISvnGetFileConflictInfoAction
    {
        private readonly ISvnConnector svnConnector;
        private readonly IFileSystem fileSystem;

        public SvnGetFileConflictInfoAction(ISvnConnector svnConnector, IFileSystem fileSystem)
        {
            this.svnConnector = svnConnector;
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Reads the conflict file names for one file from its Subversion info, not from the change
        /// list.
        /// </summary>
        public Result<FileConflictInfo> Execute(string projectFilePath)
        {
            // The conflict file names are relative to the project file's folder; a root path gives
            // an empty folder.
            var revDirPath = System.IO.Path.GetDirectoryName(projectFilePath) ?? string.Empty;

            // Cannot safely us `GetChanges` in this case
            // __Because SharpSVN__, it says:
            // "Returns an array of all files that are directly conflicted or that contain conflicts"
            // If there's files that both have a conflict inside but are not the actual conflicted file, things go really wrong!
            var svnInfo = svnConnector.GetInfo(projectFilePath);

            // Both sides must be present; a conflict that has only one side is treated as no
            // conflict.
            if (svnInfo.ConflictOld == null || svnInfo.ConflictNew == null)
            {
                return Result.Failure<FileConflictInfo>("No conflicts found.");
            }

            var oursFileRelativePath = System.IO.Path.Combine(revDirPath, svnInfo.ConflictOld);
            var theirsFileRelativePath = System.IO.Path.Combine(revDirPath, svnInfo.ConflictNew);

            // Subversion info can name conflict files that are no longer on disk, so both are
            // checked before returning.
            var expectedFilesExists = fileSystem.FileExists(oursFileRelativePath) && fileSystem.FileExists(theirsFileRelativePath);
            if (!expectedFilesExists)
            {
                return Result.Failure<FileConflictInfo>("Unable to find conflicted files.");
            }

            // A ".merge-left." name for the old file means a merge produced the conflict, so it is
            // reported as Theirs; otherwise it is Ours.
            var typeOfConflict = oursFileRelativePath.Contains(".merge-left.") ? ConflictType.Theirs : ConflictType.Ours;
            return new FileConflictInfo(oursFileRelativePath, theirsFileRelativePath, typeOfConflict);
        }
    }
}
