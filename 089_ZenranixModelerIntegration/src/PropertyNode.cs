using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    public class PropertyNode : MetadataNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNode" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="property">The property.</param>
        /// <param name="entity">The entity.</param>
        public PropertyNode(EntitySetNode parent, IEdmxProperty property, [CanBeNull] ODataEntity entity)
            : base(parent)
        {
            Property = property;
            // Local pairing is by attribute name only.
            ODataAttribute = entity?.Attributes.FirstOrDefault(attr => attr.Name == property.Name);
            // A key that cannot be unchecked starts checked even when no local attribute exists,
            // so it shows as a create.
            IsChecked = ODataAttribute != null || !CanUncheck();
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        private new EntitySetNode Parent => (EntitySetNode) base.Parent;

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <value>
        /// The property.
        /// </value>
        public IEdmxProperty Property { get; }

        /// <summary>
        /// Gets or sets the paired node.
        /// </summary>
        /// <value>
        /// The paired node.
        /// </value>
        [CanBeNull]
        public ODataAttribute ODataAttribute { get; set; }

        /// <summary>
        /// Gets a value indicating whether [exists in model].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exists in model]; otherwise, <c>false</c>.
        /// </value>
        public override bool ExistsInModel => ODataAttribute != null;

        /// <summary>
        /// Gets the name used in both the remote and local document.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => Property.Name;

        /// <summary>
        /// Gets the name in the local document.
        /// </summary>
        public override string LocalName => ODataAttribute?.AttributeId.Name;

        /// <summary>
        /// Gets the name in the remote document.
        /// </summary>
        public override string RemoteType => Property.Type.Display();

        /// <summary>
        /// Gets the type in the local document.
        /// </summary>
        public override string LocalType => Property.Type.ToAttributeType()?.Invoke(null).ToString();

        public override string RemoteAssociationName => null;

        public override string LocalAssociationName => null;

        /// <summary>
        /// Gets a value indicating whether this instance is a leaf.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a leaf; otherwise, <c>false</c>.
        /// </value>
        public override bool IsLeaf => true;

        /// <summary>
        /// Determines whether the specified <see cref="PropertyNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="PropertyNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Compare(NodeViewModel other)
        {
            // Equality is by property name only. The parent entity is not compared.
            return other is PropertyNode node && node.Property.Name == Property.Name;
        }

        /// <summary>
        /// Creates the children.
        /// </summary>
        /// <returns>
        /// The children
        /// </returns>
        protected override IList<MetadataNode> CreateChildren()
        {
            return new List<MetadataNode>();
        }

        /// <summary>
        /// Gets the image belonging in the tree view.
        /// </summary>
        public override Image Image => IsKey ? Icons.Key : Icons.Attribute;

        /// <summary>
        /// Gets a value indicating whether this instance is key.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is key; otherwise, <c>false</c>.
        /// </value>
        private bool IsKey => Parent.EntitySet.ElementType.KeyNames().Contains(Property.Name);

        /// <summary>
        /// Determines whether this instance can check the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// <c>true</c> if this instance can check the specified messages; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanCheck(IList<string> messages = null)
        {
            if (!Parent.IsChecked)
            {
                messages?.Add("Select the entity first");
                return false;
            }

            var supported = Property.IsSupported(Parent.Model);
            if (supported.Failed)
            {
                messages?.Add(supported.ErrorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether this instance can uncheck the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// <c>true</c> if this instance can uncheck the specified messages; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanUncheck(IList<string> messages = null)
        {
            // Example: an entity whose only key is an integer Id may leave that key unselected. A
            // string key, or any part of a two-part key, must stay selected.
            var onlyKeyCanBeUnchecked = IsKey && Property.Type.IsIntegral &&
                                        Parent.EntitySet.ElementType.Key.Count() == 1;
            // When the parent is unchecked, every key may be unchecked.
            if (Parent.IsChecked && IsKey && !onlyKeyCanBeUnchecked)
            {
                messages?.Add("This is a key, which has to be selected");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is consistent] [the specified messages].
        /// </summary>
        /// <param name="includingChildren">if set to <c>true</c> [including children].</param>
        /// <param name="messages">The messages.</param>
        /// <returns>
        ///   <c>true</c> if [is consistent] [the specified messages]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsConsistent(bool includingChildren = false, IList<ProblemDescription> messages = null)
        {
            return ODataAttribute?.IsConsistent(messages) ?? true;
        }
    }
}
