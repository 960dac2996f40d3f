/*
 * Lists a project directory's local branches as a GetBranchesResult of ILocalGitBranch, or returns
 * a VersionControlError when listing fails.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

public interface IGetLocalBranchesOperation : IVersionControlOperation
{
    Result<GetBranchesResult<Modeler.VersionControl.Api.Branches.ILocalGitBranch>, 
        Modeler.VersionControl.Api.Operations.Errors.VersionControlError> Execute(string projectDirectory);
}
