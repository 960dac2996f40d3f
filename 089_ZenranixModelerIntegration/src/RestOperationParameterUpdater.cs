/*
 * Restores the link from a published REST operation parameter to its microflow parameter when the
 * stored id does not resolve. The operation changes only when exactly one operation parameter is
 * unresolved, exactly one ordinary microflow parameter is unused, and both have the same data
 * type.
 */
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class RestOperationParameterUpdater : IRestOperationParameterUpdater
    {
        public void UpdateUnknownMicroflowParameters(PublishedRestServiceOperation operation)
        {
            if (operation.Microflow == null)
            {
                return;
            }

            // Operation parameters that hold a microflow parameter id whose parameter does not
            // resolve.
            var operationParamsWithoutMicroflowParameter = operation.Parameters
                .Where(p => p.MicroflowParameterId != null && p.MicroflowParameter == null)
                .ToList();

            // Zero or several candidates leave the match ambiguous, so nothing changes.
            if (operationParamsWithoutMicroflowParameter.Count != 1)
            {
                return;
            }

            // HTTP request and response parameters are skipped, as is any microflow parameter that
            // an operation parameter already points at.
            var microflowParamsWithoutRestParameter = operation.Microflow
                .GetParameters()
                .Where(p =>
                    p.Type != SystemModuleDataTypes.HttpRequestType &&
                    p.Type != SystemModuleDataTypes.HttpResponseType &&
                    operation.Parameters.All(q => q.MicroflowParameterId != p.Identifier))
                .ToList();

            if (microflowParamsWithoutRestParameter.Count != 1)
            {
                return;
            }

            var operationParamWithoutMicroflowParameter = operationParamsWithoutMicroflowParameter.Single();
            var microflowParamWithoutRestParameter = microflowParamsWithoutRestParameter.Single();

            // Rebinds only when the types are equal; a mismatch leaves the unresolved id in place.
            if (operationParamWithoutMicroflowParameter.DataType == microflowParamWithoutRestParameter.Type)
            {
                operationParamWithoutMicroflowParameter.MicroflowParameterId = (MicroflowParameterIdentifier)microflowParamWithoutRestParameter.Identifier;
            }
        }
    }
}
