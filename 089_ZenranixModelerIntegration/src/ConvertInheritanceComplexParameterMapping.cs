/*
 * For every web service call action in each microflow, renames complex parameter mappings so they
 * use the inheritance-prefixed parameter names the operation now reports. The operation is looked
 * up on the imported web service by service and operation name. Header and body handlings are
 * processed separately, each with its own non-primitive parameter list, and only when they are
 * complex handlings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertInheritanceComplexParameterMapping : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertInheritanceComplexParameterMapping);

		public override void Convert(IProject project)
		{
			foreach (Microflow microflow in ProjectUtil.GetDocuments<Microflow>(project, false, true).ToList())
			{
				foreach (WebServiceCallAction action in microflow.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).OfType<WebServiceCallAction>())
				{
					ConvertCallWebserviceAction(action);
				}
			}
		}

		private void ConvertCallWebserviceAction(WebServiceCallAction webServiceCallAction)
		{
			// Actions without an imported web service, or whose operation cannot be found, are
			// left unchanged.
			var operationInfo = webServiceCallAction.ImportedWebService?.FindOperation(webServiceCallAction.ServiceName, webServiceCallAction.OperationName);
			if (operationInfo == null)
			{
				return;
			}

			if (webServiceCallAction.RequestHeaderHandling is ComplexRequestHandling requestHeaderHandling)
			{
				// GetComplexParameters(true) is used for the header and false for the body. Only
				// non-primitive parameters are considered.
				var partParameters = operationInfo.GetComplexParameters(true).Where(p => !p.IsPrimitive);
				PerformConvert(partParameters, requestHeaderHandling.ParameterMappings);
			}

			if (webServiceCallAction.RequestBodyHandling is ComplexRequestHandling requestHandling)
			{
				var partParameters = operationInfo.GetComplexParameters(false).Where(p => !p.IsPrimitive);
				PerformConvert(partParameters, requestHandling.ParameterMappings);
			}
		}

		internal void PerformConvert(IEnumerable<IParameterInfo> partParameters, IEnumerable<IWebServiceOperationParameterMapping> parameterMappings)
		{
			// The prefix includes its trailing space, so the basic name starts right after it.
			const string inheritancePrefix = "(inheritance) ";
			foreach (var partParameter in partParameters)
			{
				string fullname = partParameter.ParameterName;
				string ns = XmlSchemaUtil.GetNamespace(fullname);
				string actualName = XmlSchemaUtil.GetLocalName(fullname);
				// For example, a part parameter with local name "(inheritance) Item" in namespace
				// N has the basic name "Item". Any mapping whose name has namespace N and local
				// name "Item" is renamed to the full prefixed name.
				if (actualName.StartsWith(inheritancePrefix))
				{
					var basicName = actualName.Substring(inheritancePrefix.Length);
					foreach (var mapping in parameterMappings)
					{
						var parameterName = mapping.ParameterName;
						// Both namespace and local name must match. Every matching mapping is
						// renamed, not just the first.
						if (XmlSchemaUtil.GetNamespace(parameterName) == ns && XmlSchemaUtil.GetLocalName(parameterName) == basicName)
						{
							mapping.ParameterName = partParameter.ParameterName;
						}
					}
				}
			}
		}
	}
}
