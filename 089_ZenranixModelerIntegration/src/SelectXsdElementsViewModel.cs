using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Builds a checked tree of XSD elements whose root node is always marked required.
    /// </summary>
    public class SelectXsdElementsViewModel
    {
        public SelectXsdElementsViewModel(IElement rootElement)
        {
            var root = new XmlElementNode(rootElement, isRequired: true);

            ElementTree = new CheckedTree<ElementNode>(root);
        }

        public TreeViewModel<ElementNode> ElementTree { get; }
    }
}
