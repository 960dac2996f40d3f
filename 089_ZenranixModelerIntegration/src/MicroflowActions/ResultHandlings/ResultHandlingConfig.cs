/*
 * Serves the result side of a web service call action. It checks that an import mapping belongs to
 * the action's operation and reports the operation's primitive return type. It also supplies an
 * initializer that ties new import mappings to that operation. Without an action, the check does
 * nothing and the other members return null.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings
{
    public class ResultHandlingConfig
    {
        private readonly CallWebServiceAction action;

        public ResultHandlingConfig(CallWebServiceAction action)
        {
            this.action = action;
        }

        /// <summary>
        /// The mapping must reference a WSDL through ImportMappingWsdlRef and match the action's
        /// imported web service, service name and operation name. Failing any of these gives one
        /// error, placed on both the mapping call and the mapping.
        /// </summary>
        public void CheckImportMappingCall(Problems problems, ImportMappingCall importMappingCall)
        {
            if (action == null)
                return;

            ImportMapping mapping = IdentifierUtil.Resolve(importMappingCall.MappingId, action);
            ImportMappingWsdlRef importMappingWsdlRef = mapping.SchemaRef as ImportMappingWsdlRef;
            if (importMappingWsdlRef == null || !action.ImportedWebService.Equals(importMappingWsdlRef.WsdlFile) ||
                importMappingWsdlRef.ServiceName != action.ServiceName || importMappingWsdlRef.OperationName != action.OperationName)
            {
                problems.AddError("{0} for the output should map the return value of the web service operation.", Description.TypeAndName(mapping, false, true)).At(importMappingCall).At(mapping);
            }
        }

        /// <summary>
        /// Null has two meanings here: no action, or a complex result that needs a mapping instead
        /// of a primitive type. A missing operation gives Unknown rather than null, and an unlisted
        /// result kind throws.
        /// </summary>
        public DataType? GetPrimitiveReturnType()
        {
            if (action == null)
                return null;
            OperationInfo operation = action.FindOperation();
            if (operation == null)
                return DataType.Unknown;

            ResultKindEnum operationInfoKind = OperationInfo.GetResultKind(operation);
            switch (operationInfoKind)
            {
                case ResultKindEnum.Primitive:
                    return operation.PrimitiveReturnType;
                case ResultKindEnum.Void:
                    return DataType.Void;
                case ResultKindEnum.Complex:
                    return null;
                case ResultKindEnum.Unknown:
                    return DataType.Unknown;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The delegate attaches a new ImportMappingWsdlRef to the given mapping and fills it with
        /// the action's web service id, service name and operation name. It reads them when the
        /// delegate runs, not when it is created, and then returns true.
        /// </summary>
        public Func<ImportMapping, bool> GetInitMapping()
        {
            if (action == null)
                return null;

            return delegate(ImportMapping importMapping)
                {
                    ImportMappingWsdlRef newInm = new ImportMappingWsdlRef(importMapping);
                    importMapping.SchemaRef = newInm;
                    newInm.WsdlFileId = action.ImportedWebServiceId;
                    newInm.ServiceName = action.ServiceName;
                    newInm.OperationName = action.OperationName;
                    return true;
                };
        }
    }
}
