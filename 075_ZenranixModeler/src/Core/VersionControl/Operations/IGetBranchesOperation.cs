/*
 * Registered operation contract that lists the branches of a repository, optionally scoped to a
 * project directory. The request is taken by read-only reference, and a failure comes back as a
 * VersionControlError instead of a GetBranchesResult.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
    [RegisterAll]
    public interface IGetBranchesOperation : IVersionControlOperation
    {
        Result<GetBranchesResult, VersionControlError> Execute(in GetBranchesRequest request);
    }
}
