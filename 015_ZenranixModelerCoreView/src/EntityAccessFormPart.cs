/*
 * Provides the module-security tab that lists the access rules of every entity in the module's
 * domain model and keeps those rules in line with module-role changes. Rules are not copied:
 * GetAccessRules reads them from the domain model on every call, so grid edits and role operations
 * change the domain model directly. Grid setup is delegated to EntityForm.InitAccessRulesGrid,
 * which gets this class's add, edit, delete and duplicate callbacks. Deleting, renaming or
 * duplicating a module role walks every rule and updates its role references.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Core.View
{
    public class EntityAccessFormPart : IModuleSecurityFormTabPage
    {
        private readonly ModuleSecurity document;

        public EntityAccessFormPart(ModuleSecurity document)
        {
            this.document = document;
        }

        /// <summary>
        /// SelectMany is deferred, so each enumeration reflects the entities and rules as they are
        /// at that moment. This is why the grid is given the method itself as its data source.
        /// </summary>
        private IEnumerable<AccessRule> GetAccessRules()
        {
            return document.Container.DomainModel.Entities.SelectMany(entity => entity.AccessRules);
        }

        /// <summary>
        /// Removes the role only from the rules' role lists; the rules themselves stay on their
        /// entities.
        /// </summary>
        public void DeleteModuleRole(ModuleRole role)
        {
            foreach (var accessRule in GetAccessRules())
            {
                accessRule.RemoveModuleRole(role);
            }
        }

        public void AddModuleRole(ModuleRole role)
        {
        }

        public void CollectControls(TabPageSpec tabPage, bool editable)
        {
            tabPage.AddLabel("Note: Changes you make here modify the domain model.");
            tabPage
                .AddGrid("Entity access rules", GetAccessRules, c => InitGrid(c, editable), 400)
                .Resizable();
        }

        public void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
        {
            foreach (var accessRule in GetAccessRules())
            {
                accessRule.RenameModuleRole(oldId, newId);
            }
        }

        private void InitGrid(IEtoGridConfig<AccessRule> config, bool editable)
        {
            EntityForm.InitAccessRulesGrid(config, true, AddAccessRule, EditAccessRule, DeleteAccessRules, DuplicateAccessRule, editable);
        }

        /// <summary>
        /// Returns null if the entity selector is cancelled. Otherwise it makes one new rule per
        /// selected entity. The selector refuses OK with nothing checked, so accessRules has at
        /// least one item. With two or more rules, a legacy multi-rule form is shown; if it is
        /// confirmed, every rule is added and the first one is returned. A single rule goes through
        /// Edit(true) and is added only if that succeeds. A cancelled second dialog returns null
        /// and leaves the entities unchanged.
        /// </summary>
        private AccessRule AddAccessRule()
        {
            EntitySelectorForm form = new EntitySelectorForm(document.Container);
            if (!DialogUtils.ShowDialog(form))
            {
                return null;
            }
            AccessRule result = null;
            var accessRules = new List<AccessRule>();
            foreach (IEntity entity in form.Selection)
            {
                accessRules.Add(new AccessRule(entity));
            }
            if (accessRules.Count > 1)
            {
                //No actual Etofier for this form yet, so we call the old form.
                var accessRuleForm = Utility.DIContainer.ServiceLocator.Resolve<Core.View.LegacyForms.ILegacyFormFactory>().CreateNewAccessRulesForm(document.Container, accessRules);
                if (accessRuleForm.ShowDialog())
                {
                    foreach (AccessRule accessRule in accessRules)
                    {
                        // Each rule is attached to the entity found through its container, only
                        // after the dialog is confirmed.
                        accessRule.Container.GetEntity().AddAccessRule(accessRule);
                    }
                    result = accessRules[0];
                }
            }
            else
            {
                if (accessRules[0].Edit(true))
                {
                    accessRules[0].Container.GetEntity().AddAccessRule(accessRules[0]);
                    result = accessRules[0];
                }
            }
            return result;
        }

        private static void EditAccessRule(AccessRule accessRule)
        {
            accessRule.Edit(false);
        }

        private void DeleteAccessRules(System.Collections.Generic.List<AccessRule> accessRules)
        {
            foreach (AccessRule accessRule in accessRules)
            {
                accessRule.Container.GetEntity().RemoveAccessRule(accessRule);
            }
        }

        private void DuplicateAccessRule(AccessRule accessRule)
        {
            // The copy is made in the same container as the original, so it is added to the same
            // entity.
            AccessRule copy = Replicator.MakeCopy(accessRule, accessRule.Container);
            copy.Container.GetEntity().AddAccessRule(copy);
        }

        /// <summary>
        /// Every rule that already grants the original role also gets the new role's identifier, so
        /// the duplicate starts with the same entity access. Other rules are left unchanged.
        /// </summary>
        public void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole)
        {
            foreach (var accessRule in GetAccessRules())
            {
                if (accessRule.ModuleRoleIds.Contains(original.Identifier))
                {
                    accessRule.AddModuleRoleId(newModuleRole.Identifier);
                }
            }
        }

        public void Shown()
        {
        }
    }
}
