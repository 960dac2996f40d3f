using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Builds a checked tree of XSD elements of an import, rooted at the given element.
    /// </summary>
    public class SelectXsdElementsViewModel
    {
        public SelectXsdElementsViewModel(IElement rootElement)
        {
            var root = new XmlElementNode(rootElement, isImport: true);

            ElementTree = new CheckedTree<ElementNode>(root);
        }

        public TreeViewModel<ElementNode> ElementTree { get; }
    }
}
