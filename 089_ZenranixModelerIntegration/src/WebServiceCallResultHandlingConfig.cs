/*
 * Result handling for web service call actions. The result type comes first from the called
 * operation: primitive, void and unknown results are typed directly, and only complex results fall
 * back to the import mapping call, giving void when no mapping is set. Import mappings are checked
 * against the action's web service operation, and new mappings are initialized from that
 * operation.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	public class WebServiceCallResultHandlingConfig : ResultHandlingConfig
	{
		private readonly WebServiceCallAction action;

        public WebServiceCallResultHandlingConfig(WebServiceCallAction action)
		{
			this.action = action;
		}

        public override void CheckImportMappingCall(IProblems problems, ImportMappingCall importMappingCall)
        {
            // One error is reported when the mapping id does not resolve, or when the mapping's
            // imported web service, service name or operation name differ from the action's.
            var mapping = IdentifierUtil.Resolve(importMappingCall.MappingId, action);
            if (mapping == null ||
                !action.ImportedWebServiceId.Equals(mapping.ImportedWebServiceId) ||
                mapping.ServiceName != action.ServiceName ||
                mapping.OperationName != action.OperationName)
            {
                problems.LegacyAddError("{0} for the output should map the return value of the web service operation.", Description.TypeAndName(mapping))
                    .At(importMappingCall)
                    .At(mapping);
            }
        }

        public override DataType GetReturnType(bool storeInVariable, ImportMappingCall importMappingCall)
        {
            if (!storeInVariable)
                return DataType.Void;
            
            // A non-null value settles the type. Only a complex result yields null and goes on to
            // the mapping lookup; without a mapping id it is then Void, whereas the REST handler
            // returns String.
            DataType? returnType = GetPrimitiveReturnType();
            if (returnType.HasValue)
                return returnType.Value;

            if (importMappingCall?.MappingId == null)
                return DataType.Void;

            return importMappingCall.GetReturnType();
        }
        public DataType? GetPrimitiveReturnType()
        {
            IOperationInfo operation = action.FindOperation();
            // A missing operation counts as Unknown rather than null, so no import mapping is
            // consulted.
            if (operation == null)
                return DataType.Unknown;

            switch (OperationInfo.GetResultKind(operation))
            {
                case ResultKindEnum.Primitive:
                    return operation.GetPrimitiveReturnType();
                case ResultKindEnum.Void:
                    return DataType.Void;
                case ResultKindEnum.Complex:
                    return null;
                case ResultKindEnum.Unknown:
                    return DataType.Unknown;
                default:
                    // Any result kind other than the four handled values throws.
                    throw new InvalidOperationException();
            }
        }

        public override Func<ImportMapping, bool> GetInitMapping()
        {
            // The delegate captures this action, so each new mapping is tied to its operation.
            return importMapping => InitNewMapping(importMapping, this.action);
        }

	    private static bool InitNewMapping(IImportMapping importMapping, WebServiceCallAction action)
	    {
	        // Copies the action's web service id, service name and operation name onto the new
	        // mapping, then generates mapping elements under its root element node; it always
	        // returns true.
	        importMapping.ImportedWebServiceId = action.ImportedWebServiceId;
	        importMapping.ServiceName = action.ServiceName;
	        importMapping.OperationName = action.OperationName;

	        var rootElement = importMapping.GetRootElement();
	        var currentElementNode = importMapping.GetRootElementNode(false, rootElement);
	        var mappingElementGenerator = new MappingElementGenerator(importMapping);
	        mappingElementGenerator.CreateMappingElements(currentElementNode);
	        return true;
	    }
	}
}
