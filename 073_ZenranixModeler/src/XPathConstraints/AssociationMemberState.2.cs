/*
 * Supplies auto-completion items for the member position after an association: the entity on the
 * far side of the context association plus its specializations, each with a qualified name and an
 * image. GetAutoCompletionItems builds a new list on each call and fills it through
 * AddContextAssociationMemberItems, which leaves the list empty when any required piece of context
 * is missing.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class AssociationMemberState : AutoCompletionState
	{
		private readonly IEntity contextEntity;
		private readonly IAssociation contextAssociation;
		private readonly IXPathConstraintContext xPathConstraintContext;

		public AssociationMemberState(IEntity contextEntity, IAssociation contextAssociation, IXPathConstraintContext xPathConstraintContext)
		{
			this.contextEntity = contextEntity;
			this.contextAssociation = contextAssociation;
			this.xPathConstraintContext = xPathConstraintContext;
		}

		internal override List<AutoCompleteViewModel> GetAutoCompletionItems()
		{
			var items = new List<AutoCompleteViewModel>();
			AddContextAssociationMemberItems(items);
			return items;
		}

		private void AddContextAssociationMemberItems(List<AutoCompleteViewModel> items)
		{
			// The context flag is read only after the entity and association are known to be
			// present; any failing condition yields an empty list rather than an error.
			if (this.contextEntity == null || this.contextAssociation == null || !this.xPathConstraintContext.AllowAssociations)
			{
				return;
			}

			var targetEntity = this.contextAssociation.OtherSide(this.contextEntity);
			if (targetEntity == null)
			{
				return;
			}

			foreach (var entity in targetEntity.SortedSpecializationsIncludingSelf())
			{
				// The label is the name of the entity's container's container, a dot, then the
				// entity name; e.g. a container named Sales and an entity Order give Sales.Order.
				string name = ((IFolder) entity.Container.Container).Name + "." + entity.Name;
				items.Add(new AutoCompleteViewModel(name, ImageRegistry.Get(entity)));
			}
		}
	}
}
