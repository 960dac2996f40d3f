/*
 * Reads the commit history selected by a CommitHistoryRequest and returns a list of ICommitInfo,
 * or a VersionControlError on failure.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IGetCommitHistoryOperation : IVersionControlOperation
{
    Result<IList<ICommitInfo>, VersionControlError> Execute(CommitHistoryRequest request);
}
