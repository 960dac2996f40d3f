/*
 * Supplies member completions after a variable. The variable is looked up in the context, and the
 * options of its entity are returned, ordered as in BaseScope, when it is object-typed and the
 * context permits member access on it.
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
    public record VariableMemberScope(string variableName, IMicroflowExpressionContext context) : AutoCompleteScope
    {
        /// <inheritdoc/>
        public override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText)
        {
            var variable = MicroflowExpressionContextUtil.FindVariable(context, variableName);

            // A missing variable, a non-object type or disallowed member access each yield an
            // empty sequence.
            if (variable == null || variable.DataType.Kind != DataTypeKind.Object || !context.AllowMemberAccess(variable))
            {
                return Enumerable.Empty<AutoCompleteOption>();
            }

            return BaseScope.OrderAutoCompletionItems(variable.DataType.EntityId.Resolve(context).ContextObjectOptions(), completionText);
        }
    }
}
