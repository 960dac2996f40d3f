/*
 * Carries out file management described by a DoFileManagementRequest, returning the plain Result
 * type rather than one holding a VersionControlError.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface IDoFileManagementOperation : IVersionControlOperation
{
    Result Execute(DoFileManagementRequest request);
}
