using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Representation of entity in the consume odata service dialog.
    /// </summary>
    public class EntitySetNode : MetadataNode
    {
        /// <summary>
        /// Kept only so it can be passed on to each NavigationPropertyNode child, which asks the
        /// user questions when it checks its partner.
        /// </summary>
        private readonly IDialogs dialogs;

        /// <summary>
        /// Gets a list of all <see cref="EntitySetNode"/>s.
        /// </summary>
        public List<EntitySetNode> AllEntitySetNodes { get; } = new List<EntitySetNode>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EntitySetNode"/> class.
        /// </summary>
        /// <param name="entitySet">The entity set.</param>
        /// <param name="model">The EDMX model.</param>
        /// <param name="oDataEntity">The OData entity.</param>
        /// <param name="dialogs">The dialogs.</param>
        public EntitySetNode(IEdmxEntitySet entitySet, IEdmxModel model, [CanBeNull] ODataEntity oDataEntity,
            IDialogs dialogs)
            : base(null)
        {
            // The element type is re-wrapped on every access of EntitySet.ElementType, so the name
            // and key lookups below go through new wrappers each time.
            EntitySet = entitySet;
            Model = model;
            ODataEntity = oDataEntity;
            // A set that is already paired with a local entity starts checked, so that leaving it
            // untouched causes neither create nor delete.
            IsChecked = oDataEntity != null;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Initializes this instance by updating its cached children.
        /// </summary>
        public void Init()
        {
            // Children are built here and not in the constructor, because navigation children look
            // up their partners through AllEntitySetNodes, which the caller fills after
            // construction.
            UpdateCachedChildren();
        }

        /// <summary>
        /// Gets the EDMX model.
        /// </summary>
        /// <value>
        /// The EDMX model.
        /// </value>
        public IEdmxModel Model { get; }

        /// <summary>
        /// Gets the entity set.
        /// </summary>
        /// <value>
        /// The entity set.
        /// </value>
        public IEdmxEntitySet EntitySet { get; }

        /// <summary>
        /// Gets or sets the OData entity.
        /// </summary>
        /// <value>
        /// The OData entity.
        /// </value>
        [CanBeNull]
        public ODataEntity ODataEntity { get; set; }

        /// <summary>
        /// Gets a value indicating whether [exists in model].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exists in model]; otherwise, <c>false</c>.
        /// </value>
        public override bool ExistsInModel => ODataEntity != null;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => EntitySet.ElementType.Name;

        /// <summary>
        /// Gets the name in the local document.
        /// </summary>
        public override string LocalName => ODataEntity?.EntityId.Name;

        /// <summary>
        /// Gets the name in the remote document.
        /// </summary>
        public override string RemoteType => EntitySet.ElementType.Name;

        /// <summary>
        /// Gets the type in the local document.
        /// </summary>
        public override string LocalType => ODataEntity?.EntityId.FullName ?? EntitySet.ElementType.ValidName();

        /// <summary>
        /// Gets the name of the remote association.
        /// </summary>
        public override string RemoteAssociationName => null;

        /// <summary>
        /// Gets the name of the local association.
        /// </summary>
        public override string LocalAssociationName => null;

        /// <summary>
        /// Gets the leaf.
        /// </summary>
        /// <value>
        /// The leaf.
        /// </value>
        public override bool IsLeaf => !EntitySet.ElementType.Properties.Any();

        /// <summary>
        /// Determines whether the specified <see cref="EntitySetNode"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="EntitySetNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Compare(NodeViewModel other)
        {
            // Equality uses the element type's full name, so two sets of the same type compare
            // equal even when their set names differ.
            return other is EntitySetNode node && node.EntitySet.ElementType.FullName == EntitySet.ElementType.FullName;
        }

        /// <summary>
        /// Creates the children.
        /// </summary>
        /// <returns>
        /// The children
        /// </returns>
        protected override IList<MetadataNode> CreateChildren()
        {
            // Navigation properties are tested first, because a navigation property also
            // implements the general property interface. Other properties the model does not treat
            // as attributes are dropped.
            return EntitySet.ElementType.Properties
                .Select(p =>
                {
                    IEdmxNavigationProperty navProp;
                    if ((navProp = p as IEdmxNavigationProperty) != null)
                    {
                        // The cast lets the lambda return a MetadataNode from both branches.
                        return (MetadataNode) new NavigationPropertyNode(this, navProp, ODataEntity, Model, dialogs);
                    }

                    return Model.IsAttribute(p) ? new PropertyNode(this, p, ODataEntity) : null;
                })
                .Where(p => p != null)
                .ToList();
        }

        /// <summary>
        /// Gets the image belonging in the tree view.
        /// </summary>
        public override Image Image => Icons.Entity;

        /// <summary>
        /// Determines whether this instance can check the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// <c>true</c> if this instance can check the specified messages; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanCheck(IList<string> messages = null)
        {
            // Only the element type's support decides this. Child and partner state play no part
            // here.
            var supported = EntitySet.ElementType.IsSupported();
            if (supported.Failed && messages != null)
            {
                messages.Add(supported.ErrorMessage);
            }

            return supported.Successful;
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
            return true;
        }

        /// <summary>
        /// Sets the is checked.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="seenNodes">The seen nodes.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="useValidation">if set to <c>true</c> [use validation].</param>
        protected override void SetIsChecked(bool value, Stack<NodeViewModel> seenNodes, IList<string> messages, bool useValidation = true)
        {
            // The base runs first so that this node counts as checked when children evaluate
            // CanCheck, which requires a checked parent.
            base.SetIsChecked(value, seenNodes, messages, useValidation);
            if (value)
            {
                // Only children that pass CanCheckAutomatically are checked, so a navigation child
                // whose partner's entity is unchecked stays unchecked.
                CachedChildren.Where(child => child.CanCheckAutomatically())
                    .ForEach(child => child.Check());
            }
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
            // An unpaired set has nothing local to compare against, so it counts as consistent.
            return ODataEntity?.IsConsistent(includingChildren, messages) ?? true;
        }
    }
}
