using System.Linq;

namespace Zenranix.Modeler.Integration
{

    // Responsible for generating a tree structure of available MxXmlSchema elements, and to see which have been selected.
    public class ElementsViewModelGenerator
    {
        // Generate nodes from schema where root element node will be our gotten rootElement or; if not available; the first one available in the Schema.
        public SelectXsdElementsViewModel CreateFromXsd(IImportMapping importMapping, MxXmlSchema mxXmlschema, IElement rootElement = null)
        {
            // With no root element given, the first root of the schema is used; this throws when
            // the schema has no root elements.
            if (rootElement == null)
            {
                rootElement = mxXmlschema.RootElements.First();
            }

            // The mapping is updated as a side effect before the view model is built.
            importMapping.XmlSchemaId = mxXmlschema.Identifier;
            importMapping.RootElementName = rootElement.QualifiedName;
            
            return new SelectXsdElementsViewModel(rootElement);
        }
    }
}
