/*
 * Ties result handling to one web service call action. It checks that an import mapping targets
 * that action's operation, derives the operation's primitive return type, and supplies an
 * initializer that points new import mappings at the same WSDL, service and operation. Each method
 * returns early, doing nothing or returning null, when it was built without an action.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	// How should a web service call result be handled?
	public class ResultHandlingConfig
	{
		private readonly CallWebServiceAction action;

		public ResultHandlingConfig(CallWebServiceAction action)
		{
			this.action = action;
		}

		public void CheckImportMappingCall(Problems problems, ImportMappingCall importMappingCall)
		{
			if (action == null)
			{
				return;
			}
			ImportMapping importMapping = importMappingCall.MappingId.Resolve(action);
			ImportMappingWsdlRef importMappingWsdlRef = importMapping.SchemaRef as ImportMappingWsdlRef;
			// All three must match: the WSDL file, the service and the operation. Any single
			// difference, such as the same file with another operation, gives one error located at
			// both the call and the mapping.
			if (importMappingWsdlRef == null || !action.ImportedWebService.Equals(importMappingWsdlRef.WsdlFile) || importMappingWsdlRef.ServiceName != action.ServiceName || importMappingWsdlRef.OperationName != action.OperationName)
			{
				problems.AddError("{0} for the output should map the return value of the web service operation.", Description.TypeAndName(importMapping)).At(importMappingCall).At(importMapping);
			}
		}

		public DataType? GetPrimitiveReturnType()
		{
			if (action == null)
			{
				return null;
			}
			OperationInfo operationInfo = action.FindOperation();
			if (operationInfo == null)
			{
				// A missing operation gives Unknown rather than null, because null is the result
				// for a complex return type or a missing action.
				return DataType.Unknown;
			}
			switch (OperationInfo.GetResultKind(operationInfo))
			{
			case ResultKindEnum.Primitive:
				return operationInfo.PrimitiveReturnType;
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

		public Func<ImportMapping, bool> GetInitMapping()
		{
			if (action == null)
			{
				return null;
			}
			// The returned delegate gives the mapping a new WSDL reference, copies the action's
			// file id, service name and operation name into it, and reports true.
			return delegate(ImportMapping importMapping)
			{
				ImportMappingWsdlRef importMappingWsdlRef = new ImportMappingWsdlRef(importMapping);
				importMapping.SchemaRef = importMappingWsdlRef;
				importMappingWsdlRef.WsdlFileId = action.ImportedWebServiceId;
				importMappingWsdlRef.ServiceName = action.ServiceName;
				importMappingWsdlRef.OperationName = action.OperationName;
				return true;
			};
		}
	}
}
