/*
 * Offers completions for the members of a "$" variable whose type is a single object. It looks the
 * variable up by name and resolves the variable's entity. It then lists attributes that are
 * filterable or calculated, and the entity's reference associations in the normal direction.
 * Unlike EntityMemberState, it offers no "id" and no functions and does not check whether
 * associations are allowed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class VariableMemberState : AutoCompletionState
	{
		private static readonly Image attributeImage = Icons.Attribute;

		private static readonly Image associationImage = Icons.Association;

		private readonly string variableName;

		private readonly IXPathConstraintContext context;

		internal VariableMemberState(string variableName, IXPathConstraintContext context)
		{
			this.variableName = variableName;
			this.context = context;
		}

		internal override List<AutoCompleteViewModel> GetAutoCompletionItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();
			// An unknown variable name gives an empty Option, and so an empty list.
			Option<XPathVariable> variable = XPathConstraintExtensions.FindVariable(context, variableName);
			if (variable.HasValue)
			{
				XPathVariable var = variable.Value;
				// Only DataTypeKind.Object variables get members; list-typed or primitive
				// variables get an empty list.
				if (var.Type.Kind == DataTypeKind.Object)
				{
					AddContextEntityItems(items, IdentifierUtil.Resolve<IEntity>(var.Type.EntityId, context));
				}
			}
			return items;
		}

		private void AddContextEntityItems(List<AutoCompleteViewModel> items, IEntity contextEntity)
		{
			// A variable whose entity cannot be resolved gets an empty list.
			if (contextEntity == null)
			{
				return;
			}
			// Calculated attributes are included here even when they are not filterable, which
			// EntityMemberState does not do.
			IEnumerable<AutoCompleteViewModel> attributes = from attribute in contextEntity.GetAttributes(true, true, true)
			where attribute.Capabilities.IsFilterable || attribute.IsCalculated
			select new AutoCompleteViewModel(attribute.Name, attribute.NameAndType, attributeImage);
			items.AddRange(attributes);
			IEnumerable<AutoCompleteViewModel> associations = from association in contextEntity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.Reference, true)
			select new AutoCompleteViewModel(association.Identifier.FullName, associationImage);
			items.AddRange(associations);
		}
	}
}
