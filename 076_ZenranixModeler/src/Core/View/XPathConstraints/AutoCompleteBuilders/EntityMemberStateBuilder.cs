/*
 * Produces completion items for members of an XPath constraint's context entity and, optionally,
 * for functions, variables and date-time runtime tokens. GetAutoCompletionItems checks the state
 * type and then appends groups in a fixed order: id, filterable attributes and associations,
 * followed by function names, variables and tokens when IncludeFunctions is set. Every helper
 * appends to the same list, so the order of the calls sets the order of the items. The icons are
 * static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints.AutoCompleteBuilders
{
    internal class EntityMemberStateBuilder : AutoCompleteBuilder
    {
        private static readonly Image attributeImage = EtoIcons.Attribute;
        private static readonly Image associationImage = EtoIcons.Association;
        private static readonly Image functionImage = EtoIcons.Function;
        private static readonly Image variableImage = EtoIcons.Parameter;
        private static readonly Image tokenImage = EtoIcons.Server;

        internal override List<AutoCompleteViewModel> GetAutoCompletionItems(AutoCompletionState state)
        {
            // The safe cast lets a wrong state type fail here with InvalidOperationException
            // rather than with a null reference further on.
            var entityState = state as EntityMemberState;
            if (entityState == null)
            {
                throw new InvalidOperationException();
            }

            var items = new List<AutoCompleteViewModel>();
            AddContextEntityItems(items, entityState.Context);
            if (entityState.IncludeFunctions)
            {
                AddFunctionItems(items, entityState.Context);
                AddVariableItems(items, entityState.Context);
                AddDateTimeTokens(items);
            }

            return items;
        }

        private void AddContextEntityItems(List<AutoCompleteViewModel> items, IXPathConstraintContext context)
        {
            // Without a context entity, no member items are added, including "id". Function,
            // variable and token items can still follow.
            if (context.Entity == null)
            {
                return;
            }

            // The "id" identifier is special, so it must always be available.
            items.Add(new AutoCompleteViewModel("id", attributeImage));

            // Only attributes whose IsFilterable check succeeds are offered. Their tooltip shows
            // the attribute's name together with its type.
            IEnumerable<AutoCompleteViewModel> attributes = context.Entity.GetAttributes(true)
                       .Where(attribute => attribute.Capabilities.IsFilterable.Successful)
                       .Select(attribute => new AutoCompleteViewModel(attribute.Name, attribute.NameAndType, attributeImage));
            items.AddRange(attributes);

            // Associations in both directions are offered under their full identifier name, with
            // no separate tooltip.
            IEnumerable<AutoCompleteViewModel> associations = context.Entity.GetAssociations(true, AssociationDirection.Both)
                           .Select(association => new AutoCompleteViewModel(association.Identifier.FullName, associationImage));

            items.AddRange(associations);
        }

        private void AddFunctionItems(List<AutoCompleteViewModel> items, IXPathConstraintContext context)
        {
            foreach (string function in context.Functions.Keys)
            {
                items.Add(new AutoCompleteViewModel(function, functionImage));
            }
        }

        private void AddVariableItems(List<AutoCompleteViewModel> items, IXPathConstraintContext context)
        {
            foreach (XPathVariable variable in context.Variables)
            {
                // For example, a variable named Limit whose type prints as Integer is inserted as
                // "$Limit", with the tooltip "$Limit (Integer)".
                var displayValue = "$" + variable.Name;
                var tooltip = $"${variable.Name} ({variable.Type})";
                items.Add(new AutoCompleteViewModel(displayValue, tooltip, variableImage));
            }
        }

        private void AddDateTimeTokens(List<AutoCompleteViewModel> items)
        {
            // Every token is wrapped in single quotes so it is inserted as a string literal. A
            // begin/end token X becomes '[%X%]', and the current date-time expression is quoted as
            // is.
            items.Add(new AutoCompleteViewModel("'" + RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION + "'", tokenImage));
            foreach (var token in RuntimeTokens.GetBeginEndTokens())
            {
                items.Add(new AutoCompleteViewModel("'" + "[%" + token + "%]" + "'", tokenImage));
            }
        }
    }
}
