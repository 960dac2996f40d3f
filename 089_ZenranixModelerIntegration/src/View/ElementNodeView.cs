using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Represents view representation of an element tree
    /// </summary>
    public class ElementNodeView
    {
        /// <summary>
        /// Tree control that receives expansion changes pushed from the model node.
        /// </summary>
        private readonly ElementTreeView elementTreeView;

        /// <summary>
        /// Gets the element node.
        /// </summary>
        /// <value>The element node.</value>
        public ElementNode ElementNode
        {
            get { return elementNode; }
        }

        /// <summary>
        /// Gets the children list of the current node
        /// </summary>
        /// <value>The children.</value>
        public IEnumerable Children
        {
            get
            {
                // A new list of new views is built on every read, so views of the same node are
                // separate objects and are matched through Equals, not reference identity.
                List<ElementNodeView> result = new List<ElementNodeView>();
                foreach (var elementNode in this.elementNode.Children)
                {
                    ElementNodeView elementNodeView = new ElementNodeView(elementTreeView, elementNode);
                    result.Add(elementNodeView);
                }

                return result;
            }
        }


        readonly ElementNode elementNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementNodeView"/> class.
        /// </summary>
        /// <param name="schemaTreeView">SchemaTreeView.</param>
        /// <param name="elementNode">Element Node</param>
        public ElementNodeView(ElementTreeView schemaTreeView, ElementNode elementNode)
        {
            elementTreeView = schemaTreeView;
            this.elementNode = elementNode;
            // Subscribing here lets a change of the node's expanded state reach the tree control
            // through this view; the node keeps a reference to every view built on it.
            this.elementNode.OnSetIsExpanded += SetIsExpanded;
        }

        private void SetIsExpanded(bool value)
        {
            elementTreeView.SetIsExpanded(this, value);
        }                

        /// <summary>
        /// Used to carry out customization for the Equals method.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        ///     true if the specified object is equal to this one; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            ElementNodeView item = obj as ElementNodeView;
            if (item == null)
            {
                return false;
            }

            // Equality uses the identity of the wrapped model node, so only views of the same node
            // compare equal.
            return ReferenceEquals(elementNode, item.elementNode);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="ElementNode"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the same node identity as Equals so equal views hash alike.
            return RuntimeHelpers.GetHashCode(elementNode);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is checked; otherwise, <c>false</c>.
        /// </value>
        [UsedImplicitly]
        public bool IsChecked
        {
            // Check and expand state live on the model node, so every view of the same node reads
            // and writes the same values.
            get { return elementNode.IsChecked; }
            set { elementNode.IsChecked = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        [UsedImplicitly]
        public bool IsExpanded
        {
            get { return elementNode.IsExpanded; }
            set { elementNode.IsExpanded = value; }
        }
        /// <summary>
        /// Gets the occurrence.
        /// </summary>
        /// <value>The occurrence.</value>
        [UsedImplicitly]
        public string Occurrence
        {
            get { return elementNode.Occurrence; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        [UsedImplicitly]
        public string Name
        {
            get { return elementNode.Name; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ElementNodeView"/> is nillable.
        /// </summary>
        /// <value><c>true</c> if nillable; otherwise, <c>false</c>.</value>
        [UsedImplicitly]
        public bool Nillable
        {
            get { return elementNode.Nillable; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        [UsedImplicitly]
        public string Type
        {
            get { return elementNode.Type; }
        }

        /// <summary>
        /// Gets the namespace.
        /// </summary>
        /// <value>The namespace.</value>
        [UsedImplicitly]
        public string Namespace
        {
            get { return elementNode.Namespace; }
        }

        /// <summary>
        /// Determines whether this instance is leaf.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance is leaf; otherwise, <c>false</c>.
        /// </returns>
        public bool IsLeaf()
        {
            // Leaf status is decided by the model node, not by the number of child views.
            return elementNode.IsLeaf();
        }
    }
}
