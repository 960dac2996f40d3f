/*
 * Makes a local checkout from a project file path, with ExecuteForRebase as a separate entry point
 * for rebasing; both give a LocalCheckoutResult or a VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICreateLocalCheckoutOperation : IVersionControlOperation
{
    Result<LocalCheckoutResult, VersionControlError> Execute(string projectFilePath);

    Result<LocalCheckoutResult, VersionControlError> ExecuteForRebase(string projectFilePath);
}
