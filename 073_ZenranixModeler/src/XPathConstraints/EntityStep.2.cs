/*
 * An XPath step that names an entity, with predicates and an optional next step. Postprocess and
 * CheckForErrors both resolve the entity and then work inside a context narrowed to it. The
 * predicates and the next step are evaluated there. Type comes from the next step, or is Boolean
 * when the step stands alone.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    public class EntityStep : XPathStep
    {
        private readonly IToken entityToken;

        internal EntityStep(IToken entityToken)
        {
            this.entityToken = entityToken;
            EntityId = EntityIdentifier.FromString(entityToken.Text);
            // Writes a renamed entity's new name back into the source token.
            EntityId.Changed += delegate { this.entityToken.Text = EntityId.ToString(); };
            Predicates = new List<XPathPredicate>();
            Step = null;
        }

        public EntityIdentifier EntityId { get; }

        public List<XPathPredicate> Predicates { get; }

        public XPathStep Step { get; internal set; }


        public override XPathStep NextStep
        {
            get { return Step; }
        }

        public override DataType Type => Step?.Type ?? DataType.Boolean;

        internal override void Postprocess(IXPathConstraintContext context)
        {
            IEntity entity = EntityId.Resolve(context);
            // The resolved entity may be null. Postprocess still narrows the context, so the inner
            // steps see no entity and end up with Unknown types.
            IXPathConstraintContext innerContext = context.WithEntity(entity);
            foreach (XPathPredicate predicate in Predicates)
            {
                predicate.Postprocess(innerContext);
            }

            Step?.Postprocess(innerContext);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // The entity identifier is always collected first, followed by identifiers from the
            // predicates and the next step.
            identifiers.Add(EntityId);
            foreach (XPathPredicate predicate in Predicates)
            {
                predicate.CollectIdentifiers(identifiers);
            }

            Step?.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
        {
            IEntity entity = EntityId.Resolve(context);
            if (entity == null)
            {
                // When the entity is unknown, the predicates and the next step are not checked,
                // because they would have no entity context.
                errors.AddError(ProblemDescriptions.CE6714__UNKNOWN_ENTITY(EntityId.TypeAndName()), Range);
            }
            else
            {
                IXPathConstraintContext innerContext = context.WithEntity(entity);
                foreach (XPathPredicate predicate in Predicates)
                {
                    predicate.Check(innerContext, errors);
                }

                Step?.CheckForErrors(innerContext, errors);
            }
        }
    }
}
