/*
 * Supplies the access-rules tab for one container's entity: a label naming the entity and a grid
 * bound to the container's AccessRules list. The grid's add, duplicate and delete callbacks each
 * change that list inside UndoManager.Do on the container. Editing an existing rule goes straight
 * to the rule's own Edit dialog.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Core.View.Security
{
	internal class AccessRuleTab
	{
		private readonly AccessRuleContainerBase accessRuleContainer;

		public AccessRuleTab(AccessRuleContainerBase accessRuleContainer)
		{
			this.accessRuleContainer = accessRuleContainer;
		}

		public void CollectProperties(TabPageSpec tabPage)
		{
			// The entity's identifier text becomes the grid's name.
			var name = accessRuleContainer.GetEntity().Identifier.ToString();
			var s = $"Here you can define access rules for {Description.TypeAndName(accessRuleContainer.GetEntity())}.";
			tabPage.AddLabel(s);
			tabPage.AddGrid(name, () => accessRuleContainer.AccessRules, OnInitGrid, 174);
		}

		private void OnInitGrid(IEtoGridConfig<AccessRule> config)
		{
			EntityForm.InitAccessRulesGrid(config, false, AddAccessRule, EditAccessRule, DeleteAccessRules, DuplicateAccessRule, true);
		}

		private AccessRule AddAccessRule()
		{
			// Stays null unless Edit(true) returns true, so a cancelled dialog adds nothing and
			// the grid gets null back.
			AccessRule accessRule = null;
			UndoManager.Do(accessRuleContainer, "new access rule", () =>
			{
				var newAccessRule = new AccessRule(accessRuleContainer);
				if (newAccessRule.Edit(true))
				{
					accessRuleContainer.AccessRules.Add(newAccessRule);
					accessRule = newAccessRule;
				}
			});
			return accessRule;
		}

		private static void EditAccessRule(AccessRule accessRule)
		{
			accessRule.Edit(false);
		}

		private void DeleteAccessRules(List<AccessRule> accessRules)
		{
			// All selected rules are removed under a single undo step.
			UndoManager.Do(accessRuleContainer, "delete access rule", () => accessRules.ForEach(oa => accessRuleContainer.AccessRules.Remove(oa)));
		}

		private void DuplicateAccessRule(AccessRule accessRule)
		{
			UndoManager.Do(accessRuleContainer, "duplicate access rule", () =>
			{
				// The copy is made against this container and is appended to the end of the list.
				var newAccessRule = Replicator.MakeCopy(accessRule, accessRuleContainer);
				accessRuleContainer.AccessRules.Add(newAccessRule);
			});
		}
	}
}
