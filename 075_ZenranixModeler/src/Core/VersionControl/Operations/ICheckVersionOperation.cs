/*
 * Runs a version check described by a VersionCheckRequest and yields the resulting Revision or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckVersionOperation : IVersionControlOperation
{
    Result<Revision, VersionControlError> Execute(VersionCheckRequest request);
}
