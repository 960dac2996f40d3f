/*
 * Commits according to a CommitRequest and returns the new Revision or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICommitOperation : IVersionControlOperation
{
    /// <summary>
    /// silent has no default, so every caller must choose it explicitly.
    /// </summary>
    Result<Revision, VersionControlError> Execute(CommitRequest request, bool silent);
}
