/*
 * Picks an autocompletion builder by the runtime type of the autocompletion state and delegates to
 * it. A state type without a builder gets an empty list.
 */
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Core.View.XPathConstraints.AutoCompleteBuilders;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    public static class AutoCompleteViewModelBuilderExtensions
    {
        public static List<AutoCompleteViewModel> GetAutoCompletionItems(this AutoCompletionState state)
        {
            // A new builder is created on each call; the cases are tested in order, so a state
            // matching several patterns gets the first matching builder.
            AutoCompleteBuilder autoCompleteBuilder = state switch
            {
                AssociationMemberState associationMemberState => new AssociationMemberStateBuilder(),
                VariableMemberState variableMemberState => new VariableMemberStateBuilder(),
                RhsExpressionState rhsExpressionState => new RhsExpressionStateBuilder(),
                EntityMemberState entityMemberState => new EntityMemberStateBuilder(),
                _ => null
            };
            // Unknown state types and a null state match no type pattern, fall to the discard and
            // get an empty list.
            if (autoCompleteBuilder is null)
                return new List<AutoCompleteViewModel>();

            return autoCompleteBuilder.GetAutoCompletionItems(state);
        }
    }
}
