/*
 * Non-generic node over object elements. It adds typed child access, Add and AddRange methods that
 * return nothing, and shallow copying.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface INode : INode<object> {
        ReadOnlyList<INode> GetChildren();
        INode ShallowCopyNode();
        /// <summary>
        /// Overloads the inherited AddRange rather than replacing it: this one takes INode values
        /// and returns void, while the inherited one takes INode&lt;object&gt; and returns a node.
        /// </summary>
        void AddRange(IEnumerable<INode> nodes);
        void Add(INode node);
    }
}
