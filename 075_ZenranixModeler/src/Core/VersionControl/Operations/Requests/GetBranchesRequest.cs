/*
 * Readonly struct request for IGetBranchesOperation, which takes it by in reference. It carries
 * the repository to query and a project directory that may be absent.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public readonly struct GetBranchesRequest
    {
        public GetBranchesRequest(IRemoteRepository repository, Option<string> projectDirectory)
        {
            Repository = repository;
            ProjectDirectory = projectDirectory;
        }

        public IRemoteRepository Repository { get; }

        public Option<string> ProjectDirectory { get; }
    }
}
