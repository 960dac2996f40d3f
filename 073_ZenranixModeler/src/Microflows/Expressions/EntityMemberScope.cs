/*
 * Suggests the attributes and associations of an entity that is reached through a named
 * association. The association and entity names are kept as strings and resolved against the
 * context on every request. Options are sorted with the same ordering BaseScope uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows.Expressions {
    internal class EntityMemberScope : AutoCompleteScope {
        private readonly string associationName;
        private readonly string entityName;
        private readonly IMicroflowExpressionContext context;

        public EntityMemberScope(string associationName, string entityName, IMicroflowExpressionContext context) {
            this.associationName = associationName;
            this.entityName = entityName;
            this.context = context;
        }

        internal override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText) {
            var association = AssociationIdentifier.FromString(associationName).Resolve(context);
            var contextObject = EntityIdentifier.FromString(entityName).Resolve(context);
            // An association or entity that does not resolve yields an empty list, and so does any
            // association whose type is not Reference.
            if (contextObject == null || association == null || association.Type != AssociationType.Reference) {
                return Enumerable.Empty<AutoCompleteOption>();
            }
            return BaseScope.OrderAutoCompletionItems(AutoCompleteUtils.ContextObjectOptions(contextObject), completionText);
        }
    }
}
