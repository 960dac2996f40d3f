/*
 * Suggests entities reachable through one association in an expression path: it finds the step's
 * context entity, resolves the named association against it and offers the entity on the other
 * side plus every specialization of it. Each option's type depends on the association type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public record AssociationMemberScope(string associationName,
        IPathStepContext stepContext,
        IMicroflowExpressionContext context) : AutoCompleteScope
    {
        public override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText)
        {
            // Without long-path support, association steps get no suggestions.
            if (!context.AllowLongPaths)
            {
                return Enumerable.Empty<AutoCompleteOption>();
            }

            var contextEntity = stepContext.GetContextEntity(context);
            if (contextEntity == null)
            {
                return Enumerable.Empty<AutoCompleteOption>();
            }

            var theAssociation = IdentifierUtil.ResolveSystemAware(
                AssociationIdentifier.FromString(associationName),
                context,
                contextEntity);

            // The null-conditional also covers an association that failed to resolve, so both
            // cases return no options.
            var otherSide = theAssociation?.OtherSide(contextEntity);
            if (otherSide == null)
            {
                return Enumerable.Empty<AutoCompleteOption>();
            }

            // Only Reference associations yield a single object; any other type is offered as a
            // list, e.g. List(Order) for each specialization of Order.
            var isObject = theAssociation.Type == AssociationType.Reference;
            var items = otherSide
                .SpecializationsIncludingSelf()
                .Select(x => new AutoCompleteOption
                {
                    TextToInsert = x.FullName,
                    TextToMatch = x.FullName,
                    ReturnType = isObject ? DataType.Object(x) : DataType.List(x),
                    OptionType = isObject ? AutoCompleteOptionType.Object : AutoCompleteOptionType.List
                });

            // This one is directly provided to the expression editor, which does
            // no further ordering.
            return BaseScope.OrderAutoCompletionItems(items, completionText);
        }
    }
}
