/*
 * Checks deploy prerequisites for a project directory, returning a DeployPrerequisitesResult on
 * success or a VersionControlError otherwise.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckDeployPrerequisitesOperation : IVersionControlOperation
{
    Result<DeployPrerequisitesResult, VersionControlError> Execute(string projectDirectory);
}
