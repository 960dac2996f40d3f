/*
 * Supplies member completions for an object reached through an association. Both names are parsed
 * and resolved against the context. The entity's ContextObjectOptions are returned, ordered the
 * same way as BaseScope, only when both names resolve and the association is a Reference.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public record EntityMemberScope(string associationName, string entityName, IMicroflowExpressionContext context) : AutoCompleteScope
    {
        /// <inheritdoc/>
        public override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText)
        {
            var associationId = AssociationIdentifier.FromString(associationName);
            var entityId = EntityIdentifier.FromString(entityName);
            var association = associationId.Resolve(context);
            var entity = entityId.Resolve(context);

            // If either name fails to resolve or the association is of another type, the result is
            // no options rather than an error.
            if (entity == null || association == null || association.Type != AssociationType.Reference)
            {
                return Enumerable.Empty<AutoCompleteOption>();
            }

            return BaseScope.OrderAutoCompletionItems(entity.ContextObjectOptions(), completionText);
        }
    }
}
