/*
 * Leaf tree node for an exposed attribute. It takes its name from the attribute identifier and
 * shows the attribute icon. It has no children, always passes validation and has nothing to
 * refresh. Two nodes compare equal only when their attribute identifiers are equal.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using System.Drawing;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
    public class ExposedAttributeNode : ExposedMemberNode
    {
        /// <summary>
        /// Member
        /// </summary>
        private ExposedAttribute ExposedAttribute { get; set; }

        protected override ExposedMember ExposedMember => ExposedAttribute;
        public ExposedAttributeNode(ElementNode parent, ExposedAttribute element)
            : base(parent, element)
        {
            ExposedAttribute = element;
        }

        public override string Name
        {
            get
            {
                return ExposedAttribute.AttributeId.Name;
            }
        }

        public override bool IsLeaf
        {
            get
            {
                return true;
            }
        }

        public override bool Compare(NodeViewModel other)
        {
            var otherAttribute = other as ExposedAttributeNode;
            if (otherAttribute == null)
            {
                return false;
            }

            // Equality uses == on the identifiers; any node that is not an attribute node never
            // matches.
            return otherAttribute.ExposedAttribute.AttributeId == ExposedAttribute.AttributeId;
        }

        public override bool Validate(IList<string> messages)
        {
            // No checks run and messages is left untouched.
            return true;
        }

        public override Image Image
        {
            get
            {
                return Zenranix.Modeler.Theming.Icons.Attribute;
            }
        }
        protected override IList<ElementNode> CreateChildren()
        {
            return new List<ElementNode>();
        }

        /// <summary>
        /// Empty because an attribute has no member children to add or remove.
        /// </summary>
        public override void Refresh() {}
    }
}
