/*
 * Builds the form for adding or editing a demo user, with every control bound straight to the demo
 * user through Get/Set lambdas. The form has a validated user name, a link that copies the
 * generated password, an entity combo box and a checked list of user roles. The entity choices
 * come from the entity that SystemModule.UserId resolves for this user plus all its
 * specializations. The user's current entity is kept in the list even when it no longer qualifies,
 * so the combo box can still show it.
 */
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Projects.Security
{
    internal class EditDemoUserDialog : DefaultFormSpec
    {
        private readonly IDemoUserInternal demoUser;
        private readonly IEnumerable<IUserRole> allUserRoles;
        private readonly DemoUserDialogMode dialogMode;
        /// <summary>
        /// A value of 0 (the default) turns the length check in ValidateUserName off; only positive
        /// values limit the name.
        /// </summary>
        private readonly int maxUserNameLength;

        public EditDemoUserDialog(IEnumerable<IUserRole> allUserRoles, IDemoUserInternal demoUser, DemoUserDialogMode dialogMode, int maxUserNameLength = 0)
        {
            this.demoUser = demoUser;
            this.allUserRoles = allUserRoles;
            this.dialogMode = dialogMode;
            this.maxUserNameLength = maxUserNameLength;
        }

        public override string Title => dialogMode == DemoUserDialogMode.Add ? "Add Demo User" : "Edit Demo User";
        public override string HelpPageName => "demo-users";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Edits are written to the demo user itself rather than to a local copy, and
            // ValidateUserName checks the stored name.
            grp.AddTextBox("User name", required: true)
                .Get(() => demoUser.UserName)
                .Set(v => demoUser.UserName = v)
                .Validate(ValidateUserName);

            var table = grp.AddTable();

            table.AddColumn(ColumnWidth.ControlMargin).AddLabel("Password");
            table.AddColumn(ColumnWidth.Absolute(295)).AddLabel("Passwords for demo users are automatically generated.");
            table.AddColumn(ColumnWidth.AutoExpand).AddLink("Copy password to clipboard.", CopyPassword);

            // The combo box offers only the identifiers of the resolved entity and its
            // specializations, in the order that SpecializationsIncludingSelf returns them.
            var entities = SystemModule.UserId.Resolve(this.demoUser).SpecializationsIncludingSelf().Select(e => e.Identifier).ToList();

            EntityIdentifier invalidId = null;
            // A stored entity outside that set is appended and remembered in invalidId. Dropping
            // it would leave the combo box without the current value.
            if (demoUser.EntityId is not null && !entities.Contains(demoUser.EntityId))
            {
                invalidId = demoUser.EntityId;
                entities = entities.Append(demoUser.EntityId)
                    .ToList();
            }

            // Only the remembered out-of-set entity gets the " (not valid)" suffix; every other
            // entry shows its plain text form.
            grp.AddComboBox("Entity", entities, e => ($"{e}{(e == invalidId ? " (not valid)" : "")}"))
                .Get(() => demoUser.EntityId)
                .Set(v => demoUser.EntityId = v);

            grp.AddCheckedListBox("User roles", allUserRoles.Select(r => r.Identifier))
                .Get(() => demoUser.UserRoleIds)
                .Set(v =>
                {
                    // The existing collection is cleared and refilled in place, so the demo user
                    // keeps the same UserRoleIds instance.
                    demoUser.UserRoleIds.Clear();
                    demoUser.UserRoleIds.AddRange(v.ToList());
                })
                .Resizable();
        }

        /// <summary>
        /// Returns null when the name is acceptable, otherwise a blocking error. An empty name is
        /// rejected before the length check.
        /// </summary>
        private Validation ValidateUserName()
        {
            if (string.IsNullOrEmpty(demoUser.UserName))
            {
                return Validation.BlockingError("Please enter a user name.");
            }

            // For example, with maxUserNameLength 10, the 12-character name "demo_user_01" fails
            // here, while any length passes when the limit is 0.
            if (maxUserNameLength > 0 && demoUser.UserName.Length > maxUserNameLength)
            {
                return Validation.BlockingError($"The user name cannot be longer than {maxUserNameLength} characters.");
            }

            return null;
        }

        private void CopyPassword()
        {
            WindowsClipboardUtil.SetText(demoUser.Password);
        }
    }
}
