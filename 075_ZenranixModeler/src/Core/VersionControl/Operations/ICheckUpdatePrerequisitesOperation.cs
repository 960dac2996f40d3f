/*
 * Checks update prerequisites for a project directory; the answer comes as an
 * UpdatePrerequisitesCheckResult and a failure as a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckUpdatePrerequisitesOperation : IVersionControlOperation
{
    Result<UpdatePrerequisitesCheckResult, VersionControlError> Execute(string projectDirectory);
}
