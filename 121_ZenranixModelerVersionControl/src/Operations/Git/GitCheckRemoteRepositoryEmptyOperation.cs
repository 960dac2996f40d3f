/*
 * Reports whether a remote Git repository is empty. It passes the request unchanged to the Git
 * repository service and returns that result, ok or error, as is. Signature ties the contract type
 * to the injected Git system so callers can pick this class as the Git implementation.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;
using ICheckRemoteRepositoryEmptyOperation = Zenranix.Modeler.Core.VersionControl.Operations.ICheckRemoteRepositoryEmptyOperation;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitCheckRemoteRepositoryEmptyOperation : ICheckRemoteRepositoryEmptyOperation, IVersionControlOperation
    {
        private readonly IGitRepositoryService gitRepositoryService;
        private readonly IGitVersionControlSystem system;

        public GitCheckRemoteRepositoryEmptyOperation(IGitRepositoryService gitRepositoryService, IGitVersionControlSystem system)
        {
            this.gitRepositoryService = gitRepositoryService;
            this.system = system;
        }

        public Result<CheckRemoteRepositoryEmptyResult, VersionControlError> Execute(CheckRemoteRepositoryEmptyRequest request)
        {
            // No checks or error mapping happen here, so request validation and error wording come
            // entirely from the repository service.
            return gitRepositoryService.CheckRemoteRepositoryIsEmpty(request);
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckRemoteRepositoryEmptyOperation), system);
    }
}
