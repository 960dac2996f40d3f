/*
 * Reverts a commit described by a RevertCommitRequest; the outcome is a single CommitRevertResult
 * value, or a VersionControlError on failure.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

public interface IRevertCommitOperation : IVersionControlOperation
{
    Result<CommitRevertResult, VersionControlError> Execute(RevertCommitRequest request);
}
