/*
 * Rewrites the paths of import mapping elements the same way as for export mappings. Each element
 * path is resolved as a legacy path against the mapping's root element and, when found, replaced
 * with the legacy path rebuilt from the element's own path. Children of object mapping elements
 * are visited recursively.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// One time conversion for converting the Import maping path.
    /// </summary>
    public class ConvertImportChoicePath : OneTimeConversionBase
    {
        /// <summary>
        /// Gets the name of the conversion.
        /// </summary>
        /// <value>The name of the conversion.</value>
        public override string Name
        {
            get { return "ConvertImportChoicePath"; }
        }

        public override void Convert(IProject project)
        {

            IEnumerable<ImportMapping> importMappings = ProjectUtil.GetDocuments<ImportMapping>(project, false, true);
            // The documents are copied to a list so the loop works on a fixed set while mapping
            // paths change.
            List<ImportMapping> mappingDocuments = importMappings.ToList();
            foreach (ImportMapping importMapping in mappingDocuments)
            {
                foreach (IObjectMappingElement mappingElement in importMapping.RootMappingElements)
                {
                    ConvertPath(importMapping, mappingElement);
                }
            }

        }

        private void ConvertPath(IMappingDocument importMapping, IMappingElement mappingElement)
        {
            // A mapping with no root element leaves the whole subtree unchanged, since the method
            // returns before reaching the children.
            IElement rootElement = importMapping.GetRootElement();
            if (rootElement == null)
            {
                return;
            }
            IElementPath elementPath = mappingElement.Path;
            IElement element = LegacyElementPathConverter.FindElementByLegacyPath(rootElement, elementPath, true, true);
            // Unresolved paths are kept as they are, and the walk still continues into the
            // children.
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
                ConvertPath(importMapping, child);
            }
        }
    }
}
