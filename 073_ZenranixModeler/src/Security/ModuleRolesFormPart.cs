/*
 * Builds the "Module roles" tab of the module security form and handles adding, editing,
 * duplicating and deleting roles. Each operation changes the ModuleSecurity document and then
 * updates the other holders of role references. These are the user roles in the project's security
 * and every plugin tab page of the owning form. Names proposed to the user come from the project's
 * usage collection, so a suggestion does not clash with existing roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    public class ModuleRolesFormPart
    {
        private readonly ModuleSecurity document;
        private readonly ModuleSecurityForm moduleSecurityForm;

        public ModuleRolesFormPart(ModuleSecurity document, ModuleSecurityForm moduleSecurityForm)
        {
            this.document = document;
            this.moduleSecurityForm = moduleSecurityForm;
        }

        public void CollectControls(TabControlSpec tabControl, bool editable)
        {
            tabControl.AddTabPage("Module roles")
                    .AddGrid("Module roles", () => document.ModuleRoles, InitModuleRoleGrid, 400).Editable(editable).Resizable();
        }

        private void InitModuleRoleGrid(Controls.Grids.IEtoGridConfig<ModuleRole> config)
        {
            config.AddTextColumn("Name", 20, u => u.Name).Sort(true);
            config.AddTextColumn("Documentation", 40, u => u.Description);
            config.AddToolNewButton(AddModuleRole);
            config.AddToolEditButton(EditModuleRole);
            config.AddToolDeleteButton(DeleteModuleRole);
            // Duplicate is enabled only when exactly one role is selected, which
            // DuplicateModuleRole relies on when it takes the first element.
            config.AddToolCustomManyButton("Duplicate", rs => DuplicateModuleRole(rs.ToList())).Image(EtoIcons.Duplicate).Enabled(rs => Result.Conditional(rs.Count == 1, "Please select a single module role."));
        }

        private void DuplicateModuleRole(List<ModuleRole> moduleRoles)
        {
            var role = moduleRoles[0];
            // This query is lazy, so it is evaluated when the validator runs, against the roles
            // present at that moment.
            var existingNames = document.ModuleRoles.Select(role2 => role2.Name);
            // Example: duplicating "Editor" starts from the prefix "Editor_Copy", and
            // GetUniqueName adjusts it if that name is taken.
            var suggestedName = GetSuggestedName(role.Name + "_Copy");
            using (var nameEditor = new NameEditorForm("Module Role Name", suggestedName))
            {
                nameEditor.ValidateName(s => NameUtil.ValidateNewName(s, ModuleRole.NameConfig, existingNames));
                // Cancelling the name dialog ends the duplicate with no changes.
                if (nameEditor.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                suggestedName = nameEditor.SelectedName;
            }

            // The clone is built, including the plugin tab data and user role membership, before
            // it is added to the document.
            var newModuleRole = CloneModuleRole(suggestedName, role);
            document.AddModuleRole(newModuleRole);
        }

        private IEnumerable<IUserRoleInternal> GetUserRoles()
        {
            // The cast requires the project's Security to be a ProjectSecurity; any other
            // implementation throws InvalidCastException here.
            return ((ProjectSecurity)document.GetProject().Security).UserRolesInternal;
        }

        private ModuleRole CloneModuleRole(string name, ModuleRole original)
        {
            // Only the description is copied onto the new role.
            var clone = new ModuleRole(document, name, "")
                            {
                                Description = original.Description
                            };
            foreach (var tabPage in moduleSecurityForm.TabPages)
                tabPage.DuplicateModuleRole(original, clone);
            foreach (var userRole in GetUserRoles())
            {
                // Every user role that holds the original also receives the clone, so the
                // duplicate keeps the same holders.
                if (userRole.ModuleRoleIds.Contains(original.Identifier))
                    userRole.AddModuleRole(clone);
            }
            return clone;
        }

        private ModuleRole AddModuleRole()
        {
            var name = GetSuggestedName("ModuleRole");
            var newRole = new ModuleRole(document, name, "");
            // The role is created first so the dialog can edit it. On cancel it is returned as
            // null and never reaches the document or the tab pages.
            if (!ModuleRoleForm.Show(newRole, true))
                return null;
            document.AddModuleRole(newRole);
            foreach (var moduleRole in moduleSecurityForm.TabPages)
                moduleRole.AddModuleRole(newRole);
            return newRole;
        }

        private void EditModuleRole(ModuleRole moduleRole)
        {
            var oldModuleRoleIdentifier = moduleRole.Identifier;
            var oldName = oldModuleRoleIdentifier.Name;
            if (!ModuleRoleForm.Show(moduleRole, false))
                return;
            // Only a name change needs to be passed on, because user roles and tab pages refer to
            // roles by identifier, and the identifier carries the name.
            if (moduleRole.Identifier.Name == oldName)
                return;
            foreach (var userRole in GetUserRoles())
                userRole.DbModuleRoleIds.DestructiveSelect(id => id.Equals(oldModuleRoleIdentifier) ? moduleRole.Identifier : id);
            foreach (var moduleRole2 in moduleSecurityForm.TabPages)
                moduleRole2.RenameModuleRole(oldModuleRoleIdentifier, moduleRole.Identifier);
        }

        private void DeleteModuleRole(ModuleRole moduleRole)
        {
            var deleter = new Deleter(document);

            if (!deleter.ConfirmDelete(moduleRole))
                return;

            // Once the document drops the role, each user role and each tab page removes its own
            // reference to it.
            document.DeleteModuleRole(moduleRole);
            foreach (var userRole in GetUserRoles())
            {
                userRole.RemoveModuleRole(moduleRole);
            }
            foreach (var moduleRole2 in moduleSecurityForm.TabPages)
                moduleRole2.DeleteModuleRole(moduleRole);
        }

        private string GetSuggestedName(string prefix)
        {
            var moduleId = document.Container.Identifier;
            // Candidate names are turned into identifiers in this module, so uniqueness is checked
            // against project usages as well as the current role names.
            return document.GetProject().CollectUsages().GetUniqueName(prefix, document.ModuleRoles.Select(m => m.Name), n => new ModuleRoleIdentifier(moduleId, n));
        }
    }
}
