/*
 * A leaf tree node wraps one ExposedAttribute and shows the attribute identifier's name. Two nodes
 * count as equal when both wrap attributes with the same AttributeId, and the node has no children
 * and nothing to refresh.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class LegacyExposedAttributeNode : LegacyExposedMemberNode
    {
        private ExposedAttribute ExposedAttribute { get; }
        
        protected override ExposedMember ExposedMember => ExposedAttribute;
        
        public LegacyExposedAttributeNode(LegacyElementNode parent, ExposedAttribute element) : base(parent, element)
        {
            ExposedAttribute = element;
        }

        public override string Name => ExposedAttribute.AttributeId.Name;

        public override bool IsLeaf => true;

        public override bool Compare(LegacyNodeViewModel other)
        {
            // Equality is by AttributeId, not by node or wrapper instance, so separately built
            // nodes for the same attribute match.
            return other is LegacyExposedAttributeNode otherType &&
                   otherType.ExposedAttribute.AttributeId == ExposedAttribute.AttributeId;
        }

        /// <summary>
        /// Returns a new empty list on each call.
        /// </summary>
        protected override IList<LegacyElementNode> CreateChildren() => new List<LegacyElementNode>();

        public override void Refresh()
        {
        }
    }
}
