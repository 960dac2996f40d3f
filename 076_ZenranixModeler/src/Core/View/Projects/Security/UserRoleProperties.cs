/*
 * Builds the user roles grid in the project security properties and handles its tool buttons. The
 * grid reads security.UserRolesInternal. Its new, edit and delete buttons call AddUserRole,
 * EditUserRole and DeleteUserRole, which change the ProjectSecurity; edit and delete then raise
 * UserRoleRenamed or UserRoleDeleted for listeners. When experimental features are enabled, an
 * extra button writes a comma-separated matrix of module roles against user roles to a text file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using static Zenranix.Modeler.Core.View.DialogUtil;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    class UserRoleProperties
    {
        private readonly IUpdaterFactory updaterFactory;
        private readonly IUsagesProvider usagesProvider;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly ProjectSecurity security;
        /// <summary>
        /// Fixed at construction; decides whether the summary button is added to the grid.
        /// </summary>
        private readonly bool includeExperimentalFeatures;

        /// <summary>
        /// Raised with the old and new name, only after the edit dialog is confirmed and the name
        /// has actually changed.
        /// </summary>
        public event Action<IUserRole, string, string> UserRoleRenamed;
        public event Action<IUserRole> UserRoleDeleted;

        public UserRoleProperties(IUpdaterFactory updaterFactory, IUsagesProvider usagesProvider, IDialogManager dialogManager, IDialogs dialogs, ProjectSecurity security, bool includeExperimentalFeatures)
        {
            this.updaterFactory = updaterFactory;
            this.usagesProvider = usagesProvider;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.security = security;
            this.includeExperimentalFeatures = includeExperimentalFeatures;
        }

        public void CollectProperties(IGroup grp)
        {
            grp.AddGrid("User roles", () => security.UserRolesInternal, InitUserRolesGrid).SetResizable();
        }

        private void InitUserRolesGrid(IEtoGridConfig<IUserRoleInternal> config)
        {
            config.AddTextColumn("Name", 20, u => u.Name).Sort();
            // Lists the role's module role ids joined by commas, in a column four times wider than
            // the name column.
            config.AddTextColumn("Module roles", 80, u => EnumerableUtil.CommaSeparated(u.DbModuleRoleIds.Select(m => m.ToString()))).WrapContents();

            config.AddToolNewButton(AddUserRole);
            config.AddToolEditButton(EditUserRole);
            config.AddToolDeleteButton(DeleteUserRole);
            if (includeExperimentalFeatures)
                config.AddToolCustomManyButton("Generate summary", _ => GenerateSummary());
        }

        private void GenerateSummary()
        {
            // Materialized once, so the header and every row use the same user role order.
            var userroles = security.UserRoles.ToList();

            List<string> lines = new List<string>();
            string teamname = "";
            // The header starts with an empty cell: roles A and B give ",A,B", which lines up with
            // rows whose first cell is a module role identifier.
            foreach (var item in userroles) {
                teamname = teamname + "," + item.Name;
            }
            lines.Add(teamname);

            foreach (var module in security.GetProject().GetOrderedModules())
            {
                foreach (var item in module.ModuleSecurity.ModuleRoles)
                {
                    // Each row is the module role identifier followed by 1 or 0 per user role; a
                    // role held by A but not by B gives "<id>,1,0".
                    teamname = item.Identifier.ToString();
                    foreach (var role in userroles)
                    {
                        teamname += ",";
                        if (role.ModuleRoleIds.Contains(item.Identifier))
                            teamname += "1";
                        else
                            teamname += "0";

                    }

                    lines.Add(teamname);
                }
            }

            string filename = dialogs.SaveFile("Save to file...", "Text files (*.txt)|*.txt", "SecuritySummary.txt");
            // A null filename means the save dialog was cancelled, and no file is written.
            if (filename != null)
            {
                File.WriteAllLines(filename, lines.ToArray());
            }

        }

        private UserRole AddUserRole()
        {
            IProject project = security.GetProject();
            // The default name is unique among the existing user role names.
            string name = usagesProvider.GetUniqueName(project, "UserRole", security.GetUserRoleNames(), name => new UserRoleIdentifier(name));
            AddUserRoleForm form = new AddUserRoleForm(security, name);
            // A cancelled dialog returns null and leaves the security unchanged.
            if (!dialogManager.ShowEtoDialog(form))
            {
                return null;
            }

            UserRole newUserRole = new UserRole(security, form.SelectedName);
            // Each new user role gets SystemModule.UserModuleRoleId before any roles from the
            // selected modules.
            newUserRole.AddModuleRole(SystemModule.UserModuleRoleId);
            IEnumerable<ModuleSecurity> docs = form.SelectedModules.Select(m => m.ModuleSecurity);
            IUpdater updater = updaterFactory.Create(project);
            // For each selected module, a module role with the user role's name is created in that
            // module's security and linked to the new user role. The updater applies this under a
            // progress indicator, and the user role joins the security only afterwards.
            ProgressUtil.Do("Adding module roles...", () =>
            {
                updater.UpdateDocuments<ModuleSecurity>("Adding module roles", docs, "add module roles", doc =>
                {
                    ModuleRole role = new ModuleRole(doc, form.SelectedName);
                    doc.AddModuleRole(role);
                    newUserRole.AddModuleRole(role);
                });
            });
            security.AddUserRole(newUserRole);
            return newUserRole;
        }

        private void EditUserRole(IUserRoleInternal userRole)
        {
            // The dialog edits the role in place, so the old name must be captured first to detect
            // a rename.
            string oldName = userRole.Name;
            EditUserRoleDialog dialog = new EditUserRoleDialog(userRole);
            if (dialogManager.ShowEtoDialog(dialog) && oldName != userRole.Name)
                UserRoleRenamed?.Invoke(userRole, oldName, userRole.Name);
        }

        private void DeleteUserRole(IUserRoleInternal userRole)
        {
            // The role is removed, and the event raised, only when the Deleter's confirmation
            // succeeds.
            Deleter deleter = new Deleter(security, null, null, null);
            if (!deleter.ConfirmDelete(userRole))
                return;

            security.DeleteUserRole(userRole);
            UserRoleDeleted?.Invoke(userRole);
        }
    }
}
