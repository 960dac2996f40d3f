/*
 * Exports a project at a given commit as a plain folder with no version control. It clones the
 * requested branch into the export directory, checks out the requested hash as a detached HEAD,
 * then deletes the .git directory and the Git ignore and attributes files. Clone errors are
 * returned as they are, and LibGit2Sharp exceptions from the later steps become errors through the
 * exception handler.
 */
using System;
using System.IO;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitExportOperation : IExportOperation
    {
        private readonly IGitCloneAction gitCloneAction;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IFileSystem fileSystem;

        public GitExportOperation(IGitCloneAction gitCloneAction, IGitExceptionHandler gitExceptionHandler, IFileSystem fileSystem)
        {
            this.gitCloneAction = gitCloneAction;
            this.fileSystem = fileSystem;
            this.gitExceptionHandler = gitExceptionHandler;
        }
        public Result<Nothing, VersionControlError> Execute(ExportRequest request)
        {
            // Only hash revisions can be checked out here; any other revision type throws.
            if (!(request.Revision is Modeler.Core.VersionControl.Revision.HashRevision hashRevision))
            {
                throw new ArgumentException("This operation expects a git project.");
            }

            // The clone fills the export directory that the checkout below then opens as a
            // repository.
            if (gitCloneAction.Execute(request.Repository, request.Branch, request.ExportDirectory).IsError(out var error))
            {
                return NewResult.Error(error);
            }

            try
            {
                // Create detached head for the given commit
                using (var repository = new Repository(request.ExportDirectory))
                {
                    // The repository is disposed before the files are removed, so its handle on
                    // .git is released first.
                    Commands.Checkout(repository, hashRevision.Hash);
                }

                // Remove .git directory, .gitignore and .gitattributes
                MakeUnversioned(request.ExportDirectory);

                return NewResult.Ok();
            }
            catch (LibGit2Sharp.LibGit2SharpException e)
            {
                // Only LibGit2Sharp exceptions are caught; file system exceptions from the removal
                // propagate to the caller.
                return NewResult.Error(gitExceptionHandler.HandleException(e, "Failed to export project.", Option.None));
            }
        }

        /// <summary>
        /// Removes the Git metadata so the exported folder is no longer a repository.
        /// </summary>
        private void MakeUnversioned(string exportDirectory)
        {
            fileSystem.DeleteDirectory(Path.Combine(exportDirectory, ".git"));
            fileSystem.DeleteFile(Path.Combine(exportDirectory, ".gitignore"));
            fileSystem.DeleteFile(Path.Combine(exportDirectory, ".gitattributes"));
        }

        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(IExportOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
