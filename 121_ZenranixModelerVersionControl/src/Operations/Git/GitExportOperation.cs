/*
 * Exports a git revision into a plain directory. The branch is cloned into the export directory,
 * the requested hash revision is checked out there, and then the git metadata directory and two
 * git config files are deleted so the result is no longer a working copy. The steps run in that
 * fixed order and stop at the first failed action, returning its error, so a failed clone means no
 * checkout and no deletion.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Api.Services;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitExportOperation : IExportOperation
    {
        private readonly IGitCloneAction gitCloneAction;
        private readonly IGitCheckoutAction gitCheckoutAction;
        private readonly IFileSystem fileSystem;
        private readonly IGitVersionControlSystem system;

        public GitExportOperation(IGitCloneAction gitCloneAction, IGitCheckoutAction gitCheckoutAction,
            IFileSystem fileSystem, IGitVersionControlSystem system)
        {
            this.system = system;
            this.gitCloneAction = gitCloneAction;
            this.gitCheckoutAction = gitCheckoutAction;
            this.fileSystem = fileSystem;
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IExportOperation), system);

        public Result<Nothing, VersionControlError> Execute(ExportRequest request)
        {
            // Only a HashRevision can be checked out here; any other revision kind throws instead
            // of returning an error result.
            if (request.Revision is not HashRevision revision)
            {
                throw new ArgumentException("This operation expects a git project.");
            }

            if (gitCloneAction.Execute(request.Repository, request.Branch, request.ExportDirectory).IsError(out var error))
            {
                return NewResult.Error(error);
            }

            // The checkout runs inside the freshly cloned directory, so it depends on the clone
            // having succeeded.
            var checkoutResult = gitCheckoutAction.Execute(request.ExportDirectory, revision);
            if (checkoutResult.IsError)
            {
                // The checkout's error details are kept, but its message is replaced by a generic
                // export failure.
                return NewResult.Error(new VersionControlError("Failed to export project.", checkoutResult.ErrorValue.ErrorDetails));
            }

            // Runs only after both actions succeed; the deletes return nothing this method
            // inspects, so Ok follows whatever they do.
            this.MakeUnversioned(request.ExportDirectory);

            return NewResult.Ok();
        }

        private void MakeUnversioned(string exportDirectory)
        {
            this.fileSystem.DeleteDirectory(Path.Combine(exportDirectory, ".git"));
            this.fileSystem.DeleteFile(Path.Combine(exportDirectory, ".gitignore"));
            this.fileSystem.DeleteFile(Path.Combine(exportDirectory, ".gitattributes"));
        }
    }

}
