/*
 * Rewrites the paths of export mapping elements through LegacyElementPathConverter. Each path is
 * resolved against the mapping's root element, and when an element is found, its own path is
 * turned back into a legacy path with different flags. Object mapping elements are walked
 * recursively, so the whole tree is visited.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion for converting the export maping path.
    /// </summary>
    public class ConvertExportChoicePath:OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertChoicePath"; }
        }

        public override void Convert(IProject project)
        {

            IEnumerable<ExportMapping> exportMappings = ProjectUtil.GetDocuments<ExportMapping>(project, false, true);
            
            foreach (ExportMapping exportMapping in exportMappings)
            {
                  foreach (IObjectMappingElement mappingElement in exportMapping.RootMappingElements)
                  {
                      ConvertPath(exportMapping, mappingElement);
                  }
                  
                  
            }
        }

        private void ConvertPath(ExportMapping exportMapping, IMappingElement mappingElement)
        {
            // The root element is fetched again for each element visited; if the mapping has none,
            // this element and its children are left unchanged.
            IElement rootElement = exportMapping.GetRootElement();
            if (rootElement == null)
            {
                return;
            }
            IElementPath elementPath = mappingElement.Path;
            IElement element = LegacyElementPathConverter.FindElementByLegacyPath(rootElement, elementPath, true, true);
            // An element whose path cannot be resolved keeps its old path, but its children are
            // still processed.
            if (element != null)
            {
                mappingElement.Path = LegacyElementPathConverter.GetLegacyElementPath(element.Path, false, true);
            }
            IObjectMappingElement objectMapping = mappingElement as IObjectMappingElement;
            if (objectMapping == null)
            {
                return;
            }
            foreach (IMappingElement child in objectMapping.Children)
            {
                ConvertPath(exportMapping, child);
            }
        }
    }
}
