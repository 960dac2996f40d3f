/*
 * Supplies the module security tab that lists the access rules of every entity in the module's
 * domain model in one grid. Grid actions change the rule lists on the entities themselves. Adding
 * picks entities in a dialog, while edit, duplicate and delete work on the entity that owns a
 * rule. Module role deletes, renames and duplicates are applied to every rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels.Security {
	public class EntityAccessFormPart : IModuleSecurityFormTabPage {

		readonly ModuleSecurity document;

		public EntityAccessFormPart(ModuleSecurity document) {
			this.document = document;
		}

		IEnumerable<AccessRule> GetAccessRules() {
			// The rules are read from the entities on each call, so the grid and the role updates
			// see the current state.
			return from entity in document.Container.DomainModel.Entities
			       from accessRule in entity.AccessRules
			       select accessRule;
		}

		public void DeleteModuleRole(ModuleRole role) {
			foreach (AccessRule accessRule in GetAccessRules()) {
				accessRule.RemoveModuleRole(role);
			}
		}

		public void AddModuleRole(ModuleRole role) {
			// We do not auto-add module roles to access rules, because someone may not want to.
		}

		public void CollectControls(TabPageSpec tabPage, bool editable) {
			tabPage.AddLabel("Note: Changes you make here modify the domain model.");
			tabPage.AddGrid<AccessRule>("Entity access rules", GetAccessRules, c => InitGrid(c, editable), 400).Resizable();
		}

		public void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId) {
			foreach (AccessRule accessRule in GetAccessRules()) {
				accessRule.RenameModuleRole(oldId, newId);
			}
		}

		void InitGrid(GridConfig<AccessRule> config, bool editable) {
			EntityForm.InitAccessRulesGrid(config, true, AddAccessRule, EditAccessRule, DeleteAccessRules, DuplicateAccessRule, editable);
		}

		AccessRule AddAccessRule() {
			List<IEntity> entities;
			using (var entitySelector = new EntitySelector(document.Container)) {
				// Cancelling the entity selector returns null, meaning no rule was added.
				if (entitySelector.ShowDialog() != DialogResult.OK) {
					return null;
				}
				entities = entitySelector.Selection;
			}
			AccessRule added = null;
			List<AccessRule> addedRules = new List<AccessRule>();
			foreach (IEntity entity in entities) {
				addedRules.Add(new AccessRule(entity));
			}
			// With several entities, one form sets up all the new rules together and, on OK, each
			// is added to its own entity; with one entity, that rule's own edit dialog is used.
			// The first added rule is returned, or null if the dialog was cancelled.
			if (addedRules.Count > 1) {
				using (NewAccessRulesForm form = new NewAccessRulesForm(document.Container, addedRules)) {
					if (form.ShowDialog() == DialogResult.OK) {
						foreach (AccessRule addedRule in addedRules) {
							addedRule.Container.GetEntity().AddAccessRule(addedRule);
						}
						added = addedRules[0];
					}
				}
			} else {
				if (addedRules[0].Edit(true)) {
					addedRules[0].Container.GetEntity().AddAccessRule(addedRules[0]);
					added = addedRules[0];
				}
			}
			return added;
		}

		static void EditAccessRule(AccessRule accessRule) {
			accessRule.Edit(false);
		}

		void DeleteAccessRules(List<AccessRule> accessRules) {
			foreach (var accessRule in accessRules) {
				accessRule.Container.GetEntity().RemoveAccessRule(accessRule);
			}
		}

		void DuplicateAccessRule(AccessRule accessRule) {
			var duplicate = Replicator.MakeCopy(accessRule, accessRule.Container);
			duplicate.Container.GetEntity().AddAccessRule(duplicate);
		}

		public void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole) {
			foreach (var accessRule in GetAccessRules()) {
				// A rule that grants the original role also gets the new role, so the copy starts
				// with the same entity access.
				if (accessRule.ModuleRoleIds.Contains(original.Identifier)) {
					accessRule.AddModuleRoleId(newModuleRole.Identifier);
				}
			}
		}

		public void Shown() {
		}
	}
}
