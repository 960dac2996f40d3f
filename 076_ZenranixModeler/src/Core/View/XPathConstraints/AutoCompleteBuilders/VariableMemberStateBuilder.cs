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
    /// <summary>
    /// Suggests the members of the entity an object variable holds, after "$Variable/". The
    /// suggestions are those the older VariableMemberState made itself (073 VariableMemberState.2.cs).
    /// </summary>
    internal class VariableMemberStateBuilder : AutoCompleteBuilder
    {
        private static readonly Image attributeImage = EtoIcons.Attribute;
        private static readonly Image associationImage = EtoIcons.Association;

        internal override List<AutoCompleteViewModel> GetAutoCompletionItems(AutoCompletionState state)
        {
            // Only VariableMemberState is accepted. Any other state is a caller error.
            if (!(state is VariableMemberState variableState))
            {
                throw new InvalidOperationException();
            }

            var items = new List<AutoCompleteViewModel>();
            // An unknown variable or a non-object type yields an empty list.
            var variable = variableState.Context.FindVariable(variableState.VariableName);
            if (variable.HasValue && variable.Value.Type.Kind == DataTypeKind.Object)
            {
                AddContextEntityItems(items, IdentifierUtil.Resolve(variable.Value.Type.EntityId, variableState.Context));
            }

            return items;
        }

        private void AddContextEntityItems(List<AutoCompleteViewModel> items, IEntity contextEntity)
        {
            if (contextEntity == null)
            {
                return;
            }

            // Unlike the entity members, this also offers calculated attributes, and never "id".
            IEnumerable<AutoCompleteViewModel> attributes = contextEntity.GetAttributes(true, true, true)
                .Where(attribute => attribute.Capabilities.IsFilterable.Successful || attribute.IsCalculated)
                .Select(attribute => new AutoCompleteViewModel(attribute.Name, attribute.NameAndType, attributeImage));
            items.AddRange(attributes);

            // Only reference associations in the normal direction are offered.
            IEnumerable<AutoCompleteViewModel> associations = contextEntity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.Reference, true)
                .Select(association => new AutoCompleteViewModel(association.Identifier.FullName, associationImage));
            items.AddRange(associations);
        }
    }
}
