/*
 * Performs a checkout described by a CheckoutRequest; success returns Nothing, so callers only
 * inspect the error side.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations;

[RegisterAll]
public interface ICheckoutOperation : IVersionControlOperation
{
    Result<Nothing, VersionControlError> Execute(CheckoutRequest request);
}
