/*
 * For every web service call action in every microflow, switches the null value option to
 * SendAsNil on the request header and body handlings when the old choice was not LeaveOutElement.
 * Mapping handlings change their mapping's option when the mapping enables it. Simple handlings
 * change their own option when an optional nillable simple parameter exists. Complex handlings
 * change their own option for optional nillable primitive parameters, and the export mapping's
 * option for mapped non-primitive ones. The operation is looked up again from each handling's
 * container.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertNullValueOption : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertNullValueOption);

		//loop all webservice actions and map the setting from the IParameterInfo to the corresponding setting in the WebServiceCallAction
		public override void Convert(IProject project)
		{
			//loop all microflows
			foreach (var microflow in ProjectUtil.GetDocuments<IMicroflow>(project, false, true).ToList())
			{
				//for each webservice call in this microflow...
				foreach (var webServiceCallAction in microflow.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).OfType<WebServiceCallAction>().ToList())
				{
					PerformConvert(webServiceCallAction);
				}

				FixIDs(microflow);
			}
		}

		private void PerformConvert(WebServiceCallAction webServiceCallAction)
		{
			if (webServiceCallAction.OldSendNullValueChoice == NullValueOption.LeaveOutElement)
			{
				return; //only do something if the option is changed
			}
			SetRequestHandlingSendAsNil(webServiceCallAction.RequestHeaderHandling);
			SetRequestHandlingSendAsNil(webServiceCallAction.RequestBodyHandling);
		}

		private void SetRequestHandlingSendAsNil(RequestHandling requestHandling)
		{
			// The three type checks are separate ifs, so a null handling, or one matching none of
			// the types, is left unchanged.
			if (requestHandling is MappingRequestHandling mappingRequestHandling && mappingRequestHandling.Mapping != null)
			{
				if (mappingRequestHandling.Mapping.EnableNullValueOption)
				{
					mappingRequestHandling.Mapping.NullValueOption = NullValueOption.SendAsNil;
				}
			}
			if (requestHandling is SimpleRequestHandling simpleHandling)
			{
				// A container that is not a WebServiceCallAction, or an operation that cannot be
				// found, leaves the handling unchanged.
				IOperationInfo operationInfo = (simpleHandling.Container as WebServiceCallAction)?.FindOperation();
				if (operationInfo != null)
				{
					// IsSoapHeader selects header or body parameters. For example, one optional
					// nillable parameter among several required ones is enough to switch.
					bool nilled = operationInfo.GetSimpleParameters(simpleHandling.IsSoapHeader)
						.Any(p => p.IsOptional && p.Nillable);

					if (nilled)
					{
						simpleHandling.NullValueOption = NullValueOption.SendAsNil;
					}
				}
			}
			if (requestHandling is ComplexRequestHandling complexHandling)
			{
				IOperationInfo operationInfo = (complexHandling.Container as WebServiceCallAction)?.FindOperation();
				if (operationInfo != null)
				{
					foreach (IParameterInfo parameterInfo in operationInfo.GetComplexParameters(complexHandling.IsSoapHeader))
					{
						// Several matches all set the same value, so the outcome is the same
						// however many match. Required or non-nillable primitives change nothing.
						if (parameterInfo.IsPrimitive && parameterInfo.IsOptional && parameterInfo.Nillable)
						{
							complexHandling.NullValueOption = NullValueOption.SendAsNil;
						}
						else if (!parameterInfo.IsPrimitive)
						{
							// The mapping is found by exact parameter name, and the first match
							// wins if names repeat. No mapping, or a mapping without a document,
							// is skipped.
							WebServiceOperationComplexParameterMapping mapping = complexHandling.ParameterMappings.FirstOrDefault(m => m.ParameterName == parameterInfo.ParameterName);
							var exportMapping = mapping?.MappingDocument;
							if (exportMapping != null)
							{
								exportMapping.NullValueOption = NullValueOption.SendAsNil;
							}
						}
					}
				}
			}
		}
	}
}
