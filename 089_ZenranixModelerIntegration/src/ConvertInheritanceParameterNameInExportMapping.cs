/*
 * Renames the parameter of each export mapping to its inheritance form when the imported web
 * service operation has a matching inheritance parameter. For each non-primitive complex parameter
 * whose local name starts with "(inheritance) ", the rest of that local name is the parent name.
 * The mapping's ParameterName is replaced by the full parameter name when its namespace and local
 * name equal the parameter's namespace and parent name.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Opens all export mappings, and fix the ParameterName of inheritance structure if it has inheritance parent structure.
	/// </summary>
	public class ConvertInheritanceParameterNameInExportMapping : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertInheritanceParameterNameInExportMapping"; }
		}

		public override void Convert(IProject project)
		{
			var exportMappings = project.GetDocuments<IExportMapping>(false, true).ToList();
			foreach (var exportMapping in exportMappings)
			{
				PerformConvert(exportMapping);
				FixIDs(exportMapping);
			}
		}

		public void PerformConvert(IExportMapping exportMapping)
		{
			// Mappings without an imported web service, or whose service and operation names find
			// no operation, are left unchanged.
			var operation = exportMapping.ImportedWebService?.FindOperation(exportMapping.ServiceName, exportMapping.OperationName);
			if (operation == null)
			{
				return;
			}

			foreach (var parameterInfo in operation.GetComplexParameters(exportMapping.IsHeader).Where(p => !p.IsPrimitive))
			{
				string parameterNinfoame = parameterInfo.ParameterName;
				string localname = XmlSchemaUtil.GetLocalName(parameterNinfoame);
				string parameterNameNamespace = XmlSchemaUtil.GetNamespace(parameterNinfoame);
				// Example: a parameter with local name "(inheritance) Animal" in namespace N gives
				// the parent name "Animal". A mapping ParameterName of Animal in N is then
				// replaced by the full inheritance parameter name.
				if (localname.StartsWith("(inheritance) "))
				{
					string parameterParentName = localname.Substring("(inheritance) ".Length);
					// The name is read again on each pass, so a later parameter is compared with a
					// name that an earlier pass may have replaced.
					string exportMappingParameterName = exportMapping.ParameterName;
					if ((XmlSchemaUtil.GetNamespace(exportMappingParameterName) == parameterNameNamespace) &&
					    (XmlSchemaUtil.GetLocalName(exportMappingParameterName) == parameterParentName))
					{
						exportMapping.ParameterName = parameterInfo.ParameterName;
					}
				}

			}
		}
	}
}
