/*
 * Writes the base version of a versioned file to a destination path through the Git repository
 * service. It converts the service's typed result into the simpler success-or-failure
 * Utility.Result; Signature marks it as the Git implementation of that contract.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations
{
    [Service]
    class GitWriteBaseFileOperation : IWriteBaseFileOperation, IVersionControlOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitWriteBaseFileOperation(IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Utility.Result Execute(string versionedFilePath, string destinationPath)
        {
            // On failure only the error's Exception is kept, and nothing else from the error is
            // carried into the Utility.Result.
            if (!gitRepositoryService.WriteBaseFile(versionedFilePath, destinationPath).IsError(out var error))
            {
                return Utility.Result.Success();
            }

            return Utility.Result.Failure(error.Exception);
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IWriteBaseFileOperation), system);
    }
}
