/*
 * Builds the access-rules tab for one entity's rule container: an explanatory label and a grid
 * bound to the container's AccessRules list. The grid's add, edit, delete and duplicate actions
 * call back into this class. Adding, deleting and duplicating change the list inside
 * UndoManager.Do on the container, so each of those actions is recorded as one undoable step under
 * its own name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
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
			// The entity's identifier, as text, is used as the grid's category name.
			string accessRulesCategory = accessRuleContainer.GetEntity().Identifier.ToString();

			string text = string.Format("Here you can define access rules for {0}.",
				Description.TypeAndName(accessRuleContainer.GetEntity(), true, true));
			GroupUtil.AddLabel(tabPage, text);
			GroupUtil.AddGrid(tabPage, accessRulesCategory, () => accessRuleContainer.AccessRules,
				OnInitGrid);
		}

		private void OnInitGrid(GridConfig<AccessRule> config)
		{
			EntityForm.InitAccessRulesGrid(config, false, AddAccessRule, EditAccessRule, DeleteAccessRules, DuplicateAccessRule);
		}

		private AccessRule AddAccessRule()
		{
			// Stays null when the edit dialog is not confirmed, in which case no rule is added and
			// null goes back to the grid.
			AccessRule result = null;
			UndoManager.Do(accessRuleContainer, "new access rule", () =>
																	   {
																		   AccessRule accessRule = new AccessRule(accessRuleContainer);
																		   if(accessRule.Edit(true))
																		   {
																			   accessRuleContainer.AccessRules.Add(accessRule);
																			   result = accessRule;
																		   }
																	   });
			return result;
		}

		private static void EditAccessRule(AccessRule accessRule)
		{
			accessRule.Edit(false);
		}

		private void DeleteAccessRules(List<AccessRule> accessRules)
		{
			// Every selected rule is removed inside one Do call, so deleting several rules is a
			// single undo step.
			UndoManager.Do(accessRuleContainer, "delete access rule", () => accessRules.ForEach(oa => accessRuleContainer.AccessRules.Remove(oa)));
		}

		private void DuplicateAccessRule(AccessRule accessRule)
		{
			UndoManager.Do(accessRuleContainer, "duplicate access rule", () =>
				{
					// The copy is made for the same container and appended to the end of the list.
					AccessRule newAccessRule = accessRule.MakeCopy(accessRuleContainer);
					accessRuleContainer.AccessRules.Add(newAccessRule);
				});
		}
	}
}
