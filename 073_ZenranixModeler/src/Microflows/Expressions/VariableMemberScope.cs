/*
 * Suggests the members of a variable's entity. The variable is looked up by name on each request,
 * and for an object variable its entity's attributes and associations are listed in BaseScope's
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows.Expressions {
    internal class VariableMemberScope : AutoCompleteScope {
        private readonly string variableName;
        private readonly IMicroflowExpressionContext context;

        internal VariableMemberScope(string variableName, IMicroflowExpressionContext context) {
            this.variableName = variableName;
            this.context = context;
        }

        internal override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText) {
            var variable = context.FindVariable(variableName);
            // A missing variable, or one of any kind other than Object, gives no options. An
            // entity id that does not resolve passes null on, which also yields nothing.
            if (variable == null || variable.DataType.Kind != DataTypeKind.Object) {
                return Enumerable.Empty<AutoCompleteOption>();
            }
            return BaseScope.OrderAutoCompletionItems(AutoCompleteUtils.ContextObjectOptions(variable.DataType.EntityId.Resolve(context)), completionText);
        }
    }
}
