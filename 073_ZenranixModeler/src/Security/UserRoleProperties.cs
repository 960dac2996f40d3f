/*
 * Builds the user-roles grid inside a property group and handles its toolbar buttons. Adding opens
 * a dialog, gives the new role the System user module role, and creates a matching module role in
 * each selected module. Editing and deleting raise UserRoleRenamed and UserRoleDeleted so that
 * listeners can react. The security object, updater factory and experimental flag are fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Security
{
    internal class UserRoleProperties
    {
        private readonly ProjectSecurity security;
        private readonly IUpdaterFactory updaterFactory;
        private readonly bool includeExperimentalFeatures;
        public event Action<IUserRole, string, string> UserRoleRenamed;
        public event Action<IUserRole> UserRoleDeleted;

        public UserRoleProperties(ProjectSecurity security, IUpdaterFactory updaterFactory, bool includeExperimentalFeatures)
        {
            this.security = security;
            this.updaterFactory = updaterFactory;
            this.includeExperimentalFeatures = includeExperimentalFeatures;
        }

        public void CollectProperties(IGroup grp)
        {
            // The lambda reads security.UserRolesInternal each time the grid asks, so it shows the
            // current roles.
            grp.AddGrid("User roles", () => security.UserRolesInternal, InitUserRolesGrid, 400).Resizable();
        }

        private void InitUserRolesGrid(IEtoGridConfig<IUserRoleInternal> config)
        {
            config.AddTextColumn("Name", 20, unit => unit.Name).Sort();
            // Shows each role's module-role identifiers as one comma-separated string.
            config.AddTextColumn("Module roles", 80, unit => EnumerableUtil.CommaSeparated(unit.DbModuleRoleIds.Select(m => m.ToString()))).WrapContents();

            config.AddToolNewButton(AddUserRole);
            config.AddToolEditButton(EditUserRole);
            config.AddToolDeleteButton(DeleteUserRole);

            // The summary button appears only with experimental features on, and it ignores the
            // selected roles.
            if (includeExperimentalFeatures)
                config.AddToolCustomManyButton("Generate summary", roles => GenerateSummary());
        }

        /// <summary>
        /// Writes a comma-separated matrix. The header is a comma followed by the role names; each
        /// row is a module role's text followed by 1 or 0 per user role. Example: with roles Admin
        /// and User, and a module role held only by User, the lines are ",Admin,User" and
        /// "&lt;role&gt;,0,1".
        /// </summary>
        private void GenerateSummary()
        {
            var allUserRoles = security.UserRoles.ToList();
            var summaryLines = new List<string>();
            var line = "";

            foreach (var userRole in allUserRoles)
            {
                line += "," + userRole.Name;
            }
            summaryLines.Add(line);

            foreach (var module in security.GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser))
            {
                foreach (var moduleRole in module.ModuleSecurity.ModuleRoles)
                {
                    line = moduleRole.ToString();
                    foreach (var userRole in allUserRoles)
                    {
                        line += ",";
                        if (userRole.ModuleRoleIds.Contains(moduleRole.Identifier))
                            line += "1";
                        else
                            line += "0";
                    }
                    summaryLines.Add(line);
                }
            }
            // Nothing is written when the save dialog returns null.
            var filename = Dialogs.SaveFile("Save to file...", "Text files (*.txt)|*.txt", "SecuritySummary.txt");
            if (filename != null)
            {
                System.IO.File.WriteAllLines(filename, summaryLines.ToArray());
            }
        }

        /// <summary>
        /// Proposes a unique name built from "UserRole" against the existing names and usages;
        /// cancelling returns null and creates nothing.
        /// </summary>
        private UserRole AddUserRole()
        {
            Core.IProject project = security.GetProject();
            IUsages usages = project.CollectUsages();
            var roleName = usages.GetUniqueName("UserRole", security.GetUserRoleNames(), n => new UserRoleIdentifier(n));           
            var form = new AddUserRoleForm(security, roleName);
            if (!DialogUtils.ShowDialog(form))
            {
                return null;
            }
            
            var newUserRole = new UserRole(security, form.SelectedName);
            // Every new role starts with the System user module role.
            newUserRole.AddModuleRole(SystemModule.UserModuleRoleId);
            var docs = form.SelectedModules.Select(m => m.ModuleSecurity);

            IUpdater updater = updaterFactory.Create(project);
            // For each selected module, a module role with the user role's name is added to that
            // module's security and to the new role, under a progress display.
            ProgressUtil.Do("Adding module roles...", delegate
            {
                updater.UpdateDocuments("Adding module roles", docs, "add module roles", delegate(ModuleSecurity doc) {
                    var m = new ModuleRole(doc, form.SelectedName, "");
                    doc.AddModuleRole(m);
                    newUserRole.AddModuleRole(m);
                });
            });
            // The role joins the security settings only after its module roles exist.
            security.AddUserRole(newUserRole);

            return newUserRole;
        }

        /// <summary>
        /// The rename event fires only on OK, when the name actually changed, and when a handler is
        /// attached.
        /// </summary>
        private void EditUserRole(IUserRoleInternal userRole)
        {
            string oldName = userRole.Name;
            using (var form = new EditUserRoleForm(userRole))
            {
                if (form.ShowDialog() == DialogResult.OK &&
                    oldName != userRole.Name &&
                    UserRoleRenamed != null)
                {
                    UserRoleRenamed(userRole, oldName, userRole.Name);
                }
            }
        }

        /// <summary>
        /// Deletion happens only after confirmation, and the event is raised after the role is
        /// removed.
        /// </summary>
        private void DeleteUserRole(IUserRoleInternal userRole)
        {
            if (!new Deleter(security).ConfirmDelete(userRole))
            {
                return;
            }
            security.DeleteUserRole(userRole);
            if (UserRoleDeleted != null)
            {
                UserRoleDeleted(userRole);
            }
        }
    }
}
