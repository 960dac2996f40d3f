/*
 * Builds the demo users properties: a yes/no choice that enables demo users, a notice, and a grid
 * of the demo users with new, edit and delete tools. Every control reads and writes the project
 * security object passed in. New users start with the system user entity and a password generated
 * from the app's password policy, and they are added only if the dialog is confirmed. Edits happen
 * inside a transaction.
 */
#nullable enable
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Projects.Security;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Security
{
    /// <summary>
    /// The "Demo users" tab of the app security form: whether demo users are enabled, and the grid
    /// to add, edit and delete them.
    /// </summary>
    internal class DemoUserProperties
    {
        private readonly IProjectSecurityInternal projectSecurity;
        private readonly IPasswordGenerator passwordGenerator;

        public DemoUserProperties(ProjectSecurity projectSecurity, IPasswordGenerator passwordGenerator)
        {
            this.projectSecurity = projectSecurity;
            this.passwordGenerator = passwordGenerator;
        }

        public void CollectProperties(IGroup grp)
        {
            grp.AddRadioButtonsBool("Enable demo users")
                .Get(() => projectSecurity.EnableDemoUsers).Set(b => projectSecurity.EnableDemoUsers = b);

            grp.AddLabel("Demo users are only available when running locally or in a Free App.");

            // Editable receives the value of EnableDemoUsers as it is when the properties are
            // collected, not a live binding.
            grp.AddGrid("Demo users", () => projectSecurity.DemoUsersInternal, InitDemoUsersGrid, height: 351)
                .Editable(projectSecurity.EnableDemoUsers)
                .Resizable();
        }

        private void InitDemoUsersGrid(IEtoGridConfig<IDemoUserInternal> config)
        {
            // Rows are sorted by user name in ascending order.
            config.AddTextColumn("User name", 1, u => u.UserName).Sort(ascending: true);
            // Shows an empty cell when the user has no entity.
            config.AddTextColumn("Entity", 1, u => u.EntityId == null ? "" : u.EntityId.Name);
            // Role names are joined with commas and wrapped; this column gets twice the width
            // weight of the other two.
            config.AddTextColumn("User roles", 2, u => u.UserRoleIds.Select(r => r.Name).CommaSeparated()).WrapContents(true);

            config.AddToolNewButton(AddDemoUser);
            config.AddToolEditButton(EditDemoUser);
            // Deleting removes the user from project security directly, without a dialog.
            config.AddToolDeleteButton(demoUser => projectSecurity.Remove(demoUser));
        }

        /// <summary>
        /// The new user (the system user entity, a password after the app's password policy) is
        /// added only when the dialog is confirmed.
        /// </summary>
        private IDemoUserInternal? AddDemoUser()
        {
            var demoUser = new DemoUser(projectSecurity)
            {
                EntityId = SystemModule.UserId,
                Password = passwordGenerator.Generate(projectSecurity.PasswordPolicySettings)
            };
            // On cancel the method returns null and the user, though already constructed, is never
            // added.
            if (!DialogUtils.ObsoleteShowEtoDialog(new EditDemoUserDialog(projectSecurity.UserRoles, demoUser, DemoUserDialogMode.Add, DemoUser.GetMaxUserNameLength(projectSecurity))))
            {
                return null;
            }
            projectSecurity.Add(demoUser);
            return demoUser;
        }

        private void EditDemoUser(IDemoUserInternal demoUser)
        {
            // The dialog runs inside a transaction on projectSecurity with the label "Change demo
            // user", so its changes to the existing user are grouped under that label.
            FormSpecUtil.ObsoleteShowEtoDialogInTransaction(new EditDemoUserDialog(projectSecurity.UserRoles, demoUser, DemoUserDialogMode.Edit, DemoUser.GetMaxUserNameLength(projectSecurity)),
                projectSecurity, "Change demo user");
        }
    }
}
