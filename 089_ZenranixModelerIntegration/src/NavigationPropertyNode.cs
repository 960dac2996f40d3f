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
    /// Tree node for one navigation property. It is always checked and unchecked together with its
    /// partner on the other entity.
    /// </summary>
    public class NavigationPropertyNode : MetadataNode
    {
        private readonly IDialogs dialogs;
        /// <summary>
        /// Separate from partner, so that a search that found nothing is also remembered as done.
        /// </summary>
        private bool partnerRetrieved;

        private NavigationPropertyNode partner;

        /// <summary>
        /// Gets the EDMX model.
        /// </summary>
        /// <value>
        /// The EDMX model.
        /// </value>
        private IEdmxModel Model { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationPropertyNode" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="navigationProperty">The navigation property.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="model">The EDMX model.</param>
        /// <param name="dialogs">The dialogs.</param>
        public NavigationPropertyNode(EntitySetNode parent, IEdmxNavigationProperty navigationProperty,
            [CanBeNull] ODataEntity entity, IEdmxModel model, IDialogs dialogs)
            : base(parent)
        {
            RemoteNavigationProperty = navigationProperty;
            // Local pairing is by name only, so a renamed local navigation property is treated as
            // new.
            LocalNavigationProperty = entity?.NavigationProperties.FirstOrDefault(np => np.Name == navigationProperty.Name);
            IsChecked = LocalNavigationProperty != null;
            Model = model;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public new EntitySetNode Parent => (EntitySetNode) base.Parent;

        /// <summary>
        /// Gets the navigation property.
        /// </summary>
        /// <value>
        /// The navigation property.
        /// </value>
        public IEdmxNavigationProperty RemoteNavigationProperty { get; }

        /// <summary>
        /// Gets or sets the paired node.
        /// </summary>
        /// <value>
        /// The paired node.
        /// </value>
        [CanBeNull]
        public ODataNavigationProperty LocalNavigationProperty { get; set; }

        /// <summary>
        /// Gets a value indicating whether [exists in model].
        /// </summary>
        /// <value>
        /// <c>true</c> if [exists in model]; otherwise, <c>false</c>.
        /// </value>
        public override bool ExistsInModel => LocalNavigationProperty != null;

        /// <summary>
        /// Gets the name used in both the remote and local document.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => RemoteNavigationProperty.Name;

        /// <summary>
        /// Gets the name in the local document.
        /// </summary>
        public override string LocalName => null;

        /// <summary>
        /// Gets the name in the remote document.
        /// </summary>
        public override string RemoteType => RemoteNavigationProperty.Type.Display();

        /// <summary>
        /// Gets the type in the local document.
        /// </summary>
        public override string LocalType =>
            LocalNavigationProperty?.Container.Entity != null
                ? LocalNavigationProperty?.Association?.GetDataType(LocalNavigationProperty.Container.Entity)
                    .ToString()
                : RemoteNavigationProperty.Type.LocalDisplay();

        public override string RemoteAssociationName
        {
            get
            {
                // For a V3 property either part may be null when it is read by reflection. The
                // result then shows an empty part around the dot.
                var (schema, name) = RemoteNavigationProperty.QualifiedAssociationName;
                return $"{schema}.{name}";
            }
        }

        public override string LocalAssociationName => LocalNavigationProperty?.AssociationId.ToString();

        /// <summary>
        /// Gets a value indicating whether this instance is a leaf.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a leaf; otherwise, <c>false</c>.
        /// </value>
        public override bool IsLeaf => true;

        /// <summary>
        /// Determines whether the specified <see cref="NavigationPropertyNode" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="NavigationPropertyNode" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Compare(NodeViewModel other)
        {
            var node = other as NavigationPropertyNode;
            // Nodes are equal when they belong to the same association, so the two ends of one
            // association compare equal to each other.
            return node != null &&
                   node.RemoteNavigationProperty.QualifiedAssociationName ==
                   RemoteNavigationProperty.QualifiedAssociationName;
        }

        /// <summary>
        /// Creates the children.
        /// </summary>
        /// <returns>
        /// The children
        /// </returns>
        protected override IList<MetadataNode> CreateChildren() => new List<MetadataNode>();

        /// <summary>
        /// Gets the image belonging in the tree view.
        /// </summary>
        public override Image Image => Icons.Association;

        /// <summary>
        /// Gets the partner.
        /// </summary>
        /// <value>
        /// The partner.
        /// </value>
        public NavigationPropertyNode Partner
        {
            get
            {
                if (!partnerRetrieved)
                {
                    // This finds the node on any entity whose remote property names this one as
                    // its partner. The partner's parent must already have built its
                    // CachedChildren, or nothing is found and that result is cached.
                    partner = Parent.AllEntitySetNodes.SelectMany(n => n.CachedChildren.OfType<NavigationPropertyNode>())
                        .FirstOrDefault(n => n.RemoteNavigationProperty.Partner?.Equals(RemoteNavigationProperty) ?? false);
                    // Indicate that the right partner has been retrieved. If there was no partner found, don't query again.
                    partnerRetrieved = true;
                }

                return partner;
            }
        }

        /// <summary>
        /// Determines whether this instance can check the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// <c>true</c> if this instance can check the specified messages; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanCheck(IList<string> messages = null)
        {
            // The checks run in this order so the message explains the first blocking reason. The
            // partner checks would throw if Partner were null.
            if (!Parent.IsChecked)
            {
                messages?.Add("Select the entity first");
                return false;
            }

            if (Partner == null)
            {
                messages?.Add("There is no navigation property on the other side of this association");
                return false;
            }

            var supported = RemoteNavigationProperty.IsSupported(Model);
            if (supported.Failed)
            {
                messages?.Add(supported.ErrorMessage);
                return false;
            }

            // Only the partner entity's ability to be checked is tested here. Whether it is
            // already checked is handled by SetIsChecked, which asks the user.
            if (!Partner.Parent.CanCheck())
            {
                messages?.Add($"The other side of this association ({Partner.Parent.Name}) cannot be checked");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Describes under which conditions this node should be checked automatically by this dialog.
        /// </summary>
        public override bool CanCheckAutomatically()
        {
            // Automatic checking also needs the partner entity to be checked already, so checking
            // one entity never silently pulls in another.
            return CanCheck() && (Partner?.Parent.IsChecked ?? false);
        }

        /// <summary>
        /// Determines whether this instance can uncheck the specified messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>
        /// <c>true</c> if this instance can uncheck the specified messages; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanUncheck(IList<string> messages = null) => true;

        /// <summary>
        /// Sets the is checked.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="seenNodes">The seen nodes.</param>
        /// <param name="messages">The messages.</param>
        /// <param name="useValidation">Whether to include validation.</param>
        protected override void SetIsChecked(bool value, Stack<NodeViewModel> seenNodes, IList<string> messages, bool useValidation = true)
        {
            // If we don't have a partner, this association cannot be shown, which makes things a lot harder
            if (Partner == null)
            {
                // Without a partner the call is ignored entirely, so the node keeps its current
                // state.
                return;
            }

            // Prepare to check the pair: check the other entity, and check the association pair as well.
            System.Action pairAction = null;
            // The partner entity is checked only after the user confirms. Checking that entity
            // then checks this pair's partner through its automatic child checking.
            if (value && !Partner.Parent.IsChecked)
            {
                // Declining leaves both ends unchanged and reports no message.
                if (!this.dialogs.AskQuestion($"Would you like to select entity '{Partner.Parent.Name}' as well?"))
                {
                    // If the user says no, stop.
                    // Don't check, since the other entity is not checked and there is no way to continue.
                    return;
                }
                else
                {
                    pairAction = Partner.Parent.Check;
                }
            }
            else if (this.partner.IsChecked != value)
            {
                // The partner is updated only when its state differs, and this node is already set
                // before that call, so the partner's own call back finds states equal and stops.
                pairAction = () => Partner.SetIsChecked(value, seenNodes, messages, useValidation);
            }

            // Now check or uncheck ourselves
            base.SetIsChecked(value, seenNodes, messages, false);

            // After both sides are checked/unchecked, check/uncheck the partner.
            pairAction?.Invoke();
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
            // A link with no local counterpart counts as consistent.
            return LocalNavigationProperty?.IsConsistent(messages) ?? true;
        }
    }
}
