/*
 * Keeps an exposed entity's child member list in step with the check boxes of its node's cached
 * child member nodes. Children are built by the factory; Refresh walks the cached children,
 * refreshes each checked one, adds checked elements not yet present and removes unchecked ones.
 * Nodes count as equal when their entity identifiers match.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public abstract class LegacyExposedEntityBaseNode : LegacyExposedMemberNode
    {
        public abstract IEntity Entity { get; }

        protected abstract EntityIdentifier EntityId { get; }

        public abstract ExposedEntityBase ExposedEntityBase { get; }

        protected LegacyExposedEntityBaseNode(LegacyElementNode parent, ExposedEntityBase element)
            : base(parent, element)
        {
        }

        protected override IList<LegacyElementNode> CreateChildren()
        {
            return LegacyExposedEntityBaseNodeFactory.CreateChildren(this);
        }

        public override void Refresh()
        {
            // Every cached child must be a LegacyExposedMemberNode, since Cast throws on any other
            // type.
            foreach (LegacyExposedMemberNode childMemberNode in CachedChildren.Cast<LegacyExposedMemberNode>())
            {
                // Membership is decided by the member's Compare, not by reference, so an
                // equivalent element counts as present.
                var existingMember =
                    ExposedEntityBase.Children.FirstOrDefault(m => m.Compare(childMemberNode.Element));

                if (childMemberNode.IsChecked)
                {
                    childMemberNode.Refresh();
                }

                if (childMemberNode.IsChecked && existingMember == null)
                {
                    ExposedEntityBase.Children.Add(childMemberNode.Element);
                }

                if (!childMemberNode.IsChecked && existingMember != null)
                {
                    ExposedEntityBase.Children.Remove(existingMember);
                }
            }
        }

        public override bool Compare(LegacyNodeViewModel other)
        {
            // Only the entity identifier is compared; other state of the two nodes is ignored.
            return other is LegacyExposedEntityBaseNode otherNode && otherNode.EntityId == EntityId;
        }
    }
}
