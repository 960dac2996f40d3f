/*
 * A terminal XPath step that names an attribute of the context entity and ends the path.
 * Postprocess looks the name up among the entity's attributes and sets the step's type. The name
 * "id" is treated as the entity's own object reference. CheckForErrors depends on Postprocess
 * having run first: an Unknown type means the attribute was not found. A found attribute also
 * reports calculated or non-filterable attributes.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    public class AttributeStep : XPathStep
    {
        private readonly IToken attributeToken;
        private AttributeIdentifier attributeId;
        private DataType myType;

        internal AttributeStep(IToken attributeToken)
        {
            this.attributeToken = attributeToken;
            // Stays null until FindAttribute finds a match. Because "id" never sets it, "id" steps
            // contribute no identifier.
            attributeId = null;
            myType = DataType.Unknown;
        }

        public string Attribute
        {
            get { return attributeToken.Text; }
        }

        public override XPathStep NextStep
        {
            get { return null; }
        }

        public override DataType Type => myType;

        internal override void Postprocess(IXPathConstraintContext context)
        {
            attributeId = null;
            myType = DataType.Unknown;
            if (context.Entity != null)
            {
                // "id" needs no attribute lookup: its type is an object reference to the context
                // entity itself.
                if (attributeToken.Text == "id")
                {
                    myType = DataType.Object(context.Entity);
                }
                else
                {
                    IAttr attr = FindAttribute(context.Entity);
                    if (attr != null)
                    {
                        myType = DataType.FromAttribute(attr);
                    }
                }
            }
        }

        private IAttr FindAttribute([CanBeNull] IEntity contextEntity)
        {
            if (contextEntity == null)
            {
                return null;
            }

            IAttr foundAttribute = null;
            foreach (IAttr attr in contextEntity.GetAttributes(true, true, true))
            {
                // The first attribute whose name matches exactly wins, and the search stops there.
                if (attr.Name == attributeToken.Text)
                {
                    foundAttribute = attr;
                    attributeId = attr.Identifier;
                    // Writes a renamed attribute's new name back into the source token so the
                    // expression text follows the model.
                    attributeId.Changed += delegate { attributeToken.Text = attributeId.Name; };
                    break;
                }
            }
            return foundAttribute;
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (attributeId != null)
            {
                identifiers.Add(attributeId);
            }
        }

        internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
        {
            // Unknown here means either there was no context entity or no attribute matched during
            // Postprocess.
            if (myType.IsUnknown)
            {
                // When there is no context entity, the message names only the attribute and leaves
                // out the "in ..." part.
                string where = context.Entity == null ? "" : " in " + Description.TypeAndName(context.Entity);
                errors.AddError(ProblemDescriptions.CE6713__COULD_NOT_FIND_ATTRIBUTE(attributeToken.Text, @where), Range);
            }
            else if (attributeId != null)
            {
                IAttr attr = context.GetProject().Resolve<IAttr>(attributeId);
                if (attr == null)
                {
                    errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(attributeId.TypeAndName()), Range);
                }

                if (attr != null && attr.IsCalculated)
                {
                    errors.AddError(ProblemDescriptions.CE6711__CALCULATED_NOT_SUPPORTED_XPATH_CONSTRAINT(attr.TypeAndName()), Range);
                    // Returns after reporting a calculated attribute, so the filterable check is
                    // skipped for it.
                    return;
                }

                if (attr != null && !attr.Capabilities.IsFilterable)
                {
                    errors.AddError(ProblemDescriptions.CE6759__NON_FILTERABLE_NOT_SUPPORTED_XPATH_CONSTRAINT(attr.Name), Range);
                }
            }
        }
    }
}
