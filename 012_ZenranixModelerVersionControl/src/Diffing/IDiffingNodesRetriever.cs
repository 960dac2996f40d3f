/*
 * Declares a lookup that yields the diffable tree nodes of a document.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IDiffingNodesRetriever
    {
        IEnumerable<Node<IObjectDescriptor>> GetDocumentNodes(ISupportsTreeDiff diffable);
    }
}
