/*
 * Lets a node expose its child nodes, so nested elements form a tree.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Forms
{
    public interface IHasChildren
    {
        IEnumerable<IHasChildren> Children { get; }
    }
}
