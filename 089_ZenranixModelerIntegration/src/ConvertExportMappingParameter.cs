/*
 * Renames the parameter of export mappings that are tied to an imported web service operation. The
 * mapping's IsHeader flag picks header or body parameters, and among the operation's non-primitive
 * complex parameters, the one whose last path step matches the parsed parameter name supplies its
 * full qualified name string as the new name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class ConvertExportMappingParameter : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertExportMappingParameter"; }
        }

        public override void Convert(IProject project)
        {

            IEnumerable<ExportMapping> exportMappings = ProjectUtil.GetDocuments<ExportMapping>(project, false, true);

            foreach (ExportMapping exportMapping in exportMappings)
            {
                ConvertMappingParameter(exportMapping);
            }
        }

        internal void ConvertMappingParameter(ExportMapping exportMapping)
        {
            // Mappings without an imported web service, or whose operation cannot be found, are
            // left as they are.
            if (exportMapping.ImportedWebService == null)
            {
                return;
            }
            IOperationInfo operationInfo = exportMapping.ImportedWebService.FindOperation(exportMapping.ServiceName, exportMapping.OperationName);
            if (operationInfo == null)
            {
                return;
            }

            IEnumerable<IParameterInfo> cmplexParams = operationInfo.GetComplexParameters(exportMapping.IsHeader).Where(p => !p.IsPrimitive);
            foreach (var partParameter in cmplexParams)
            {
                IElementPath path = partParameter.Element.Path;
                string name = path.LastStep.QualifiedElementName.Name;
                var oldXmlName = new XmlQualifiedName(name, path.LastStep.QualifiedElementName.Namespace);
                
                // The comparison reads the mapping's current name on each pass, so after a rename,
                // later parameters are compared against the new value.
                if (oldXmlName == XmlSchemaUtil.CreateXmlQualifiedName(exportMapping.ParameterName))
                {
                    exportMapping.ParameterName = path.LastStep.QualifiedElementName.ToString();
                }
            }
        }

    }
}
