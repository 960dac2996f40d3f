/*
 * Rewrites the paths stored on mapping elements in every mapping document of a project. Convert
 * visits each document's root mapping elements, and ConvertPath recurses through object-mapping
 * children. Each element's OldPath is matched against the document's element tree with inheritance
 * steps and base type names ignored. On a match, the found element's full legacy path, which keeps
 * choice steps, inheritance steps and type names, replaces both XmlPath and OldPath. FixIDs runs
 * for each document only after all of that document's element trees are converted.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertInheritancePath : OneTimeConversionBase
    {
        public override string Name
        {
            get
            {
                return "ConvertInheritancePath";
            }
        }
        
        public override void Convert(IProject project)
        {
            List<IMappingDocument> documents = ProjectUtil.GetDocuments<IMappingDocument>(project).ToList();
            foreach (IMappingDocument mappingDocument in documents)
            {
                foreach (IObjectMappingElement rootElement in mappingDocument.RootMappingElements)
                {
                    ConvertPath(rootElement, mappingDocument);
                }

                FixIDs(mappingDocument);
            }
        }

        private void ConvertPath(IMappingElement mappingElement, IMappingDocument mappingDocument)
        {
            IElement rootElement = mappingDocument.GetRootElement();
            // With no root element nothing can be matched, and returning here also skips every
            // child of this mapping element.
            if (rootElement == null)
            {
                return;
            }

            IElementPath path = mappingElement.OldPath;
            IElement element = LegacyElementPathConverter.FindElementByLegacyPath(rootElement, path, false, true, true);
            if (element != null)
            {
                IElementPath legacyPath=LegacyElementPathConverter.GetLegacyElementPath(element.Path, false, false, false);
                mappingElement.XmlPath = legacyPath;
                mappingElement.OldPath = legacyPath;
            }

            IObjectMappingElement objectMappingElement = mappingElement as IObjectMappingElement;
            if (objectMappingElement != null)
            {
                foreach (IMappingElement childElement in objectMappingElement.Children)
                {
                    ConvertPath(childElement, mappingDocument);
                }
            }
        }
    }
}
