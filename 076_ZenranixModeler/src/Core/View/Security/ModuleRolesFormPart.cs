/*
 * Builds the Module roles tab of the module security dialog: a grid of the document's roles with
 * new, edit, delete and duplicate tools. Each change to a role is passed on to the places that
 * refer to it, which are the plugin tab pages of the owning ModuleSecurityForm and the user roles
 * in project security. Adding, editing and deleting go through ModuleRoleForm or a delete
 * confirmation first, and stop if that is declined. New names come from the usages provider, so
 * they do not clash with existing role names.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Security
{
    public class ModuleRolesFormPart
    {
        private readonly ModuleSecurity document;
        /// <summary>
        /// The owning form, whose TabPages are told about roles that are added, copied, renamed or
        /// deleted.
        /// </summary>
        private readonly ModuleSecurityForm moduleSecurityForm;
        private readonly INameEditor nameEditor;
        private readonly IUsagesProvider usagesProvider;

        public ModuleRolesFormPart(ModuleSecurity document, ModuleSecurityForm moduleSecurityForm, INameEditor nameEditor,
            IUsagesProvider usagesProvider)
        {
            this.document = document;
            this.moduleSecurityForm = moduleSecurityForm;
            this.nameEditor = nameEditor;
            this.usagesProvider = usagesProvider;
        }

        public void CollectControls(TabControlSpec tabControl, bool editable)
        {
            tabControl.AddTabPage("Module roles").AddGrid("Module roles", () => document.ModuleRoles, InitModuleRoleGrid, ModuleSecurityForm.GRID_HEIGHT).Editable(editable).Resizable();
        }

        private void InitModuleRoleGrid(IEtoGridConfig<ModuleRole> config)
        {
            config.AddTextColumn("Name", 20, u => u.Name).Sort();
            config.AddTextColumn("Documentation", 40, u => u.Description);
            
            config.AddToolNewButton(AddModuleRole);
            config.AddToolEditButton(EditModuleRole);
            config.AddToolDeleteButton(DeleteModuleRole);
            // Duplicate is enabled only when exactly one role is selected, which is why
            // DuplicateModuleRole reads only the first item.
            config.AddToolCustomManyButton("Duplicate", DuplicateModuleRole).Image(EtoIcons.Duplicate).Enabled(rs => Result.Conditional(rs.Count == 1, "Please select a single module role."));
        }

        private void DuplicateModuleRole(IList<ModuleRole> moduleRoles)
        {
            var moduleRoleToCopy = moduleRoles[0];
            var existingNames = document.ModuleRoles.Select(role => role.Name);
            // The suggested name is the original name plus _Copy, made unique. The name editor
            // still validates the final choice as a new name among the current roles.
            var defaultName = GetUniqueName(moduleRoleToCopy.Name + "_Copy");
            var chosenName = nameEditor.EditName("Module Role Name", defaultName, false, null, s =>
            {
                return NameUtil.ValidateNewName(s, ModuleRole.NameConfig, existingNames);
            });
            // If the name editor does not return a successful name, nothing is copied.
            if (!chosenName.Successful)
                return;
            var newModuleRole = CloneModuleRole(chosenName.Value, moduleRoleToCopy);
            document.AddModuleRole(newModuleRole);
        }

        /// <summary>
        /// User roles live in project security. The cast to ProjectSecurity exposes their internal
        /// list.
        /// </summary>
        private IEnumerable<IUserRoleInternal> GetUserRoles()
        {
            var project = document.GetProject();
            return ((ProjectSecurity)project.Security).UserRolesInternal;
        }

        private ModuleRole CloneModuleRole(string name, ModuleRole original)
        {
            var moduleRole = new ModuleRole(document, name);
            moduleRole.Description = original.Description;
            // Each plugin tab page copies its own settings from the original role to the copy.
            foreach (var tabPage in moduleSecurityForm.TabPages)
            {
                tabPage.DuplicateModuleRole(original, moduleRole);
            }

            // Every user role that holds the original role also gets the copy.
            foreach (var userRole in GetUserRoles())
            {
                if (userRole.ModuleRoleIds.Contains(original.Identifier))
                {
                    userRole.AddModuleRole(moduleRole);
                }
            }

            return moduleRole;
        }

        /// <summary>
        /// Returns null if the dialog is cancelled. The role joins the document only after the
        /// dialog confirms, and then each tab page is told. User roles are not changed here.
        /// </summary>
        private ModuleRole AddModuleRole()
        {
            string newName = GetUniqueName("ModuleRole");
            var newRole = new ModuleRole(document, newName);
            if (!ModuleRoleForm.Show(newRole, true))
                return null;
            document.AddModuleRole(newRole);
            foreach (var tabPage in moduleSecurityForm.TabPages)
            {
                tabPage.AddModuleRole(newRole);
            }
            return newRole;
        }

        private void EditModuleRole(ModuleRole moduleRole)
        {
            // The identifier is captured before the dialog because a rename changes it, and the
            // old value is needed to find references.
            var oldModuleRoleIdentifier = moduleRole.Identifier;
            var oldName = oldModuleRoleIdentifier.Name;

            if (!ModuleRoleForm.Show(moduleRole, false))
                return;

            // If the name is unchanged, no references need updating.
            if (moduleRole.Identifier.Name == oldName)
                return;

            // Maps each user role's stored module role ids, swapping the old identifier for the
            // new one and leaving other ids as they are.
            foreach (var userRole in GetUserRoles())
                userRole.DbModuleRoleIds.DestructiveSelect(id => id.Equals(oldModuleRoleIdentifier) ? moduleRole.Identifier : id);

            foreach (var userRolePlugin in moduleSecurityForm.TabPages)
                userRolePlugin.RenameModuleRole(oldModuleRoleIdentifier, moduleRole.Identifier);
        }

        private void DeleteModuleRole(ModuleRole moduleRole)
        {
            // The Deleter asks for confirmation, and the method stops if it is declined.
            var deleter = new Deleter(document);
            if (!deleter.ConfirmDelete(moduleRole))
                return;

            // Removes the role from the document, then from each user role and each plugin tab
            // page.
            document.DeleteModuleRole(moduleRole);

            foreach (var userRole in GetUserRoles())
                userRole.RemoveModuleRole(moduleRole);

            foreach (var userRolePlugin in moduleSecurityForm.TabPages)
                userRolePlugin.DeleteModuleRole(moduleRole);
        }

        /// <summary>
        /// Builds a unique name from the prefix. It is checked against current role names and
        /// against identifiers formed from this module's id.
        /// </summary>
        private string GetUniqueName(string prefix)
        {
            IProject project = document.GetProject();
            var moduleId = document.Container.Identifier;
            return usagesProvider.GetUniqueName(project, prefix, document.ModuleRoles.Select(m => m.Name), name => new ModuleRoleIdentifier(moduleId, name));
        }
    }
}
