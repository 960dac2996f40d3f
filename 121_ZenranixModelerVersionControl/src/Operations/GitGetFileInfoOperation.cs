/*
 * Returns version-control information for one file. It passes the path straight to the Git
 * repository service and returns its result, ok or error, unchanged. Signature lets callers select
 * this class as the Git implementation of the file-info contract.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations
{
    [Service]
    public class GitGetFileInfoOperation : IGetFileInfoOperation, IVersionControlOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetFileInfoOperation(IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<VersionedFileInfo, VersionControlError> Execute(string filePath)
        {
            // No path checks happen here, so what a missing or unversioned path yields is decided
            // by the repository service.
            return gitRepositoryService.GetFileInfo(filePath);
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IGetFileInfoOperation), system);
    }
}
