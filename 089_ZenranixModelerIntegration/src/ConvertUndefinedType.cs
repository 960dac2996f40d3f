/*
 * Fills in the element type of mapping elements, in every mapping document, whose type is
 * Undefined or Inheritance, taking it from the schema element found at the element's path. Child
 * elements of object mappings are visited recursively.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
    public class ConvertUndefinedType:OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertUndefinedType"; }
        }

        public override void Convert(IProject project)
        {
            IEnumerable<IMappingDocument> exportMappings = ProjectUtil.GetDocuments<IMappingDocument>(project, false, true);
            List<IMappingDocument> mappingDocuments = exportMappings.ToList();
            foreach (IMappingDocument mappingDocument in mappingDocuments)
            {
                foreach (IObjectMappingElement mappingElement in mappingDocument.RootMappingElements)
                {
                    ConvertMappingElement(mappingDocument, mappingElement);
                }
            }
        }

        private void ConvertMappingElement(IMappingDocument mappingDocument, IMappingElement mappingElement)
        {
            // Elements of other types keep their type, and an element whose path does not resolve
            // keeps Undefined or Inheritance; either way its children are still visited.
            if (mappingElement.ElementType == ElementType.Undefined || mappingElement.ElementType == ElementType.Inheritance)
            {
                IElement element = mappingDocument.GetElement(mappingElement.Path);
                if (element != null)
                {
                    mappingElement.ElementType = element.ElementType;
                }
            }
            IObjectMappingElement objectMapping = mappingElement as IObjectMappingElement;
            if (objectMapping == null)
            {
                return;
            }
            // Recursion goes depth first through the children of each object mapping element.
            IList<IMappingElement> children = objectMapping.Children;
            foreach (IMappingElement child in children)
            {
                ConvertMappingElement(mappingDocument, child);
            }
        }

    }
}
