using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    /// <summary>
    /// The rest of RemoteAppFormPartBase: the branch fetch that RetrieveBranches runs under its
    /// progress dialog.
    /// </summary>
    internal abstract partial class RemoteAppFormPartBase
    {
        /// <summary>
        /// Lists the repository's branches through the version-control operation. On success the
        /// form takes the branches and whether the app is initialized, and the main line is
        /// selected; an error leaves the cleared form as it is.
        /// </summary>
        private Result<GetBranchesResult, VersionControlError> RetrieveBranchesStep(IRemoteRepository repository)
        {
            Option<string> noProjectDirectory = Option.None;
            var request = new GetBranchesRequest(repository, noProjectDirectory);
            var result = versionControlManager.GetOperation<IGetBranchesOperation>(repository.VersionControlSystem).Execute(request);
            if (result.IsOk(out GetBranchesResult branchesResult))
            {
                isAppInitialized = branchesResult.IsAppInitialized;
                branches.AddRange(branchesResult.Branches.Select(info => info.Branch));

                var mainLine = branches.FirstOrDefault(branchLineManager.IsMainLine);
                if (mainLine != null)
                {
                    SetBranch(mainLine);
                }
            }

            return result;
        }
    }
}
