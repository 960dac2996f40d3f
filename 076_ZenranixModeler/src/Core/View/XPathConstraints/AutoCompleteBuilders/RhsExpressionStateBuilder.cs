/*
 * Builds completion items for the right-hand side of a comparison in an XPath constraint. It
 * reuses EntityMemberStateBuilder for the member, function, variable and token items, then appends
 * "empty" and values chosen by the type of the left-hand side. Booleans get true() and false(),
 * enumerations get their quoted values, and objects or lists get runtime object tokens. Because
 * the same state is passed on, an RhsExpressionState that is not also an EntityMemberState makes
 * that inner builder throw.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints.AutoCompleteBuilders
{
    internal class RhsExpressionStateBuilder : AutoCompleteBuilder
    {
        internal override List<AutoCompleteViewModel> GetAutoCompletionItems(AutoCompletionState state)
        {
            var rhsExpressionState = state as RhsExpressionState;
            if (rhsExpressionState == null)
            {
                throw new InvalidOperationException();
            }

            // The generic items come first and the type-specific values are appended after them.
            var items = new EntityMemberStateBuilder().GetAutoCompletionItems(state);
            AddLocationPathItems(items, rhsExpressionState);
            return items;
        }

        private void AddLocationPathItems(List<AutoCompleteViewModel> items, RhsExpressionState rhsExpressionState)
        {
            var context = rhsExpressionState.Context;
            items.Add(new AutoCompleteViewModel("empty"));

            // With no left-hand side the type stays Unknown, so none of the branches below match
            // and only "empty" is added.
            DataType type = DataType.Unknown;
            if (rhsExpressionState.Lhs != null)
            {
                rhsExpressionState.Lhs.Postprocess(context);
                // Postprocess runs against the context before Check. Check's errors go into a
                // throwaway collection, because only the resulting type is used here.
                type = rhsExpressionState.Lhs.Check(context, new ErrorCollection());
            }

            if (type.IsBoolean)
            {
                items.Add(new AutoCompleteViewModel("true()", EtoIcons.Function));
                items.Add(new AutoCompleteViewModel("false()", EtoIcons.Function));
            }
            else if (type.IsEnumeration)
            {
                // If the enumeration cannot be resolved, no values are offered for it.
                var enumeration = IdentifierUtil.Resolve(type.EnumerationId, context);
                if (enumeration != null)
                {
                    foreach (var value in enumeration.Values)
                    {
                        // For example, a value named Open with the caption Is open inserts 'Open'
                        // and is displayed as 'Is open' ('Open').
                        var insertedValue = $"'{value.Name}'";
                        var displayValue = $"'{value.Caption}' ('{value.Name}')";
                        items.Add(new AutoCompleteViewModel(insertedValue, displayValue));
                    }
                }
            }
            else if (type.IsObjectOrList)
            {
                // We don't have the objects right here, but we do have information about what type of objects they can be.
                if (rhsExpressionState.Context.AllowCurrentObject)
                {
                    items.Add(new AutoCompleteViewModel("'[%CurrentObject%]'"));
                }

                var entity = IdentifierUtil.Resolve(type.EntityId, context);
                var userEntity = IdentifierUtil.Resolve(SystemModule.UserId, context);
                // CurrentUser is offered only when the resolved entity is a specialization of the
                // system user entity.
                if (entity != null && entity.IsSpecializationOf(userEntity))
                {
                    items.Add(new AutoCompleteViewModel("'[%CurrentUser%]'"));
                }

                var userRoleEntity = IdentifierUtil.Resolve(SystemModule.UserRoleId, context);
                // One token is added per user role in the project's security settings, for example
                // '[%UserRole_Admin%]' for a role named Admin. The tokens are skipped when
                // LimitTokens is set or when the entity is not a specialization of the system user
                // role entity.
                if (!rhsExpressionState.Context.LimitTokens && entity != null && entity.IsSpecializationOf(userRoleEntity))
                {
                    foreach (var userRole in context.GetProject().Security.UserRoles)
                    {
                        items.Add(new AutoCompleteViewModel("'[%UserRole_" + userRole.Name + "%]'"));
                    }
                }
            }
        }
    }
}
