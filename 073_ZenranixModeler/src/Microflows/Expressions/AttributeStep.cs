/*
 * Models an attribute at the end of a member path in a microflow expression. The attribute name
 * stays as raw token text until Postprocess looks it up on the given entity. Check and
 * CollectIdentifiers then work from that cached lookup, so Postprocess must run first; otherwise
 * the step reports the attribute as not found. Check rejects hashed string attributes and
 * otherwise derives the type from the attribute.
 */
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class AttributeStep : PathStep
    {
        private readonly IToken attributeToken;

        internal AttributeStep(IToken attributeToken)
        {
            this.attributeToken = attributeToken;
        }

        [CanBeNull]
        [PublicAPI]
        public IAttr Attribute { get; private set; }

        internal override void Postprocess(IEntity entity)
        {
            Attribute = FindAttribute(entity);
        }

        private IAttr FindAttribute(IEntity entity)
        {
            // The null-conditional cuts off the whole chain, so a null entity leaves Attribute
            // null, and Check later reports it as a missing attribute.
            return entity?.GetAttributes(true, true, true).Find(a => a.Name == attributeToken.Text);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (Attribute != null)
            {
                var attributeId = Attribute.Identifier;
                // Links the token to the attribute's identifier so that a name change is written
                // back into the expression text.
                attributeId.Changed += () => attributeToken.Text = attributeId.Name;
                identifiers.Add(attributeId);
            }
        }

        internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
        {
            if (Attribute == null)
            {
                errors.AddError(ProblemDescriptions.CE6706__COULD_NOT_FIND_ATTRIBUTE(attributeToken.Text), Range);
                return DataType.Unknown;
            }
            if (Attribute.Type is HashedStringAttributeType)
            {
                errors.AddError(ProblemDescriptions.CE6707__ATTRIBUTE_TYPE_NOT_SUPPORTED_BY_MICROFLOW_EXPRESSIONS(Description.TypeAndName(Attribute, false, true), Description.Type(Attribute.Type, false)), Range);
                return DataType.Unknown;
            }
            return DataType.FromAttribute(Attribute);
        }

        public override string ToString()
        {
            return attributeToken.Text;
        }
    }
}
