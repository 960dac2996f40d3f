/*
 * Builds the form for editing a user role: its name, documentation, module roles, security check
 * flag and the roles its users may manage. The name and module role list are kept in local copies
 * and only written back to the role when OK is pressed. Documentation and the security flag are
 * bound directly to the role. The manageable roles list adds an extra placeholder entry for "users
 * without roles". FillUserRole turns the checked set back into three settings: ManageAllRoles,
 * ManageUsersWithoutRoles and the explicit role list.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Core.View.Layout;
using Zenranix.Modeler.Core.View.Layout.Operations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    public class EditUserRoleDialog : DefaultFormSpec
    {
        /// <summary>
        /// Doubles as the placeholder's name and as the marker that FillUserRole looks for to spot
        /// the placeholder among the checked roles.
        /// </summary>
        private const string NO_USER_ROLES_CAPTION = "(No user roles)";

        private readonly IUserRoleInternal userRole;
        private readonly List<ModuleRoleIdentifier> moduleRoleIds;
        private readonly List<IUserRole> allManageableRoles;
        private readonly List<IUserRole> selectedManageableRoles;
        /// <summary>
        /// Holds the edited name until OK, when OnOKPressed passes it to the role's rename.
        /// </summary>
        private string name;

        internal EditUserRoleDialog(IUserRoleInternal userRole)
        {
            this.userRole = userRole;
            this.name = userRole.Name;
            this.moduleRoleIds = userRole.DbModuleRoleIds.ToList();

            this.allManageableRoles = userRole.Container.UserRoles.ToList();
            // This placeholder role stands for "users without any role". It is added to the
            // options so it can be checked like any real role.
            var dummyOption = new UserRole(userRole.Container, NO_USER_ROLES_CAPTION);
            this.allManageableRoles.Add(dummyOption);

            // Under ManageAllRoles every option is pre-checked, placeholder included; otherwise
            // only the container roles found in ManageableRoles are.
            this.selectedManageableRoles = userRole.ManageAllRoles ?
                this.allManageableRoles.ToList() :
                userRole.Container.UserRoles.Where(role => userRole.ManageableRoles.Contains(role)).ToList();

            // The ManageAllRoles case is skipped because the placeholder is already in the copied
            // list and would otherwise appear twice.
            if (this.userRole.ManageUsersWithoutRoles && !userRole.ManageAllRoles)
            {
                this.selectedManageableRoles.Add(dummyOption);
            }
        }

        public override LocalizableString Title => Localizations.I18n("User Role '{0}'", userRole.Name);
        public override string HelpPageName => this.userRole.GetHelpPageName();

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            CreateGeneralGroup(grp);
            CreateUserManagementGroup(grp);
        }

        private void CreateGeneralGroup(IGroup grp)
        {
            var generalGrp = grp.AddGroupBox("General");
            generalGrp.AddTextBox("Name", required: true)
                .Get(() => name)
                .Set(val => name = val);

            generalGrp.AddMultilineTextBox("Documentation", rows: 8)
                .Get(() => userRole.Description)
                .Set(val => userRole.Description = val);

            // The grid reads this.moduleRoleIds through a lambda, so it shows that same list that
            // the Edit button passes to the selector form.
            generalGrp.AddGrid("Module roles", () => this.moduleRoleIds, InitGrid, 200)
                .ShowLabel();

            var securityGrp = generalGrp.AddTable();
            securityGrp.AddColumn(ColumnWidth.ControlMargin).AddLabel("Check security");
            securityGrp.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("(for example, roles used for web services should not be checked for security)")
                .Get(() => userRole.CheckSecurity)
                .Set(val => userRole.CheckSecurity = val);
        }

        private void CreateUserManagementGroup(IGroup grp)
        {
            var managementGrp = grp.AddGroupBox("User management");
            managementGrp.AddLabel("Users with this user role can manage users with at most the following user roles.");
            managementGrp.AddCheckedListBox("", this.allManageableRoles)
                .Get(() => this.selectedManageableRoles)
                .Set(val =>
                {
                    this.selectedManageableRoles.Clear();
                    this.selectedManageableRoles.AddRange(val.ToList());
                })
                .KeyBinding(Eto.Forms.Binding.Property<IUserRole, string>(role => role.Identifier.FullName))
                .TextBinding(Eto.Forms.Binding.Property<IUserRole, string>(role => role.Name));
        }

        private void InitGrid(IEtoGridConfig<ModuleRoleIdentifier> config)
        {
            config.AddTextColumn("Name", 10, m => m.ToString()).Sort();
            // The selector form receives the role and the local list; the handler ignores the
            // grid's selected items (mris).
            config.AddToolCustomManyButton("Edit", (mris) =>
            {
                var dialog = new ModuleRoleSelectorForm(this.userRole, this.moduleRoleIds);
                dialog.ObsoleteShowEtoDialog();
            }).Image(EtoIcons.Edit).DefaultButton();
        }

        public override bool OnOKPressed()
        {
            // The rename runs first, and a failed rename returns false without calling
            // FillUserRole, so module and manageable roles stay as they were.
            if (!this.userRole.ObsoleteRename(ActionMode.Interactive, this.name))
            {
                return false;
            }
            FillUserRole();
            return true;
        }

        private void FillUserRole()
        {
            // The placeholder counts as one of the options. With 3 container roles there are 4
            // options, and only checking all 4 sets ManageAllRoles.
            bool manageAllRoles = this.allManageableRoles.Count == this.selectedManageableRoles.Count;
            this.userRole.ManageAllRoles = manageAllRoles;
            // Reset first so it ends up true only if the placeholder is among the checked roles in
            // the loop below.
            this.userRole.ManageUsersWithoutRoles = false;

            this.userRole.SetModuleRoleIds(this.moduleRoleIds);
            var manageableRoleIds = new List<UserRoleIdentifier>();
            if (!manageAllRoles)
            {
                foreach (var role in this.selectedManageableRoles)
                {
                    // The placeholder is recognised by name and turned into the
                    // ManageUsersWithoutRoles flag instead of a role identifier.
                    if (role.Name == NO_USER_ROLES_CAPTION)
                    {
                        this.userRole.ManageUsersWithoutRoles = true;
                        continue;
                    }
                    manageableRoleIds.Add(role.Identifier);
                }
            }
            // When ManageAllRoles is set, an empty list is passed; the flag alone then covers
            // every role.
            this.userRole.SetManageableRoleNames(manageableRoleIds);
        }
    }
}
