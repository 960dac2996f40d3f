/*
 * Looks up the last commits of branches from a BranchesLastCommitRequest; success yields a
 * read-only list of BranchesLastCommitResult, failure a VersionControlError.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetBranchesLastCommitOperation : IVersionControlOperation
{
    Result<IReadOnlyList<BranchesLastCommitResult>, VersionControlError> Execute(BranchesLastCommitRequest request);
}
