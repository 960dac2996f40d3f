/*
 * Marks a conflicted project file as resolved in Git. It stages the file in the repository opened
 * at the project's folder, then deletes the conflict cache folder beside it. Only the file name is
 * passed to Stage, relative to the working directory, so the repository root must be the project
 * folder.
 */
using LibGit2Sharp;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using System;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitMarkConflictAsResolvedOperation :
        IMarkConflictAsResolvedOperation
    {
        private readonly IFileSystem fileSystem;

        public GitMarkConflictAsResolvedOperation(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public Utility.Result Execute(string projectFilePath)
        {
            var projectDirectory = Path.GetDirectoryName(projectFilePath).ThrowIfNull();
            var projectFileName = Path.GetFileName(projectFilePath);
            using (var repo = new Repository(projectDirectory))
            {
                // Staging the file replaces its conflict entries in the index with the current
                // content, which is how Git records a resolution.
                Commands.Stage(repo, projectFileName);
                var conflictCacheFolder = Path.Combine(projectDirectory, GitConstants.CONFLICT_CACHE_DIRECTORY_NAME);
                fileSystem.DeleteDirectory(conflictCacheFolder);
                return Utility.Result.Success();
            }
        }

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IMarkConflictAsResolvedOperation), VersionControlSystem.Git); 
    }
}
