/*
 * Builds the property controls for the project's administrator account: user name, password and
 * user role. Each control reads and writes ProjectSecurity directly. Events subscribed from
 * UserRoleProperties keep the administrator's role name in step when that role is renamed or
 * deleted.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	internal class AdminProperties
	{
		private readonly ProjectSecurity componentSecurity;
		private readonly PasswordControl adminPasswordControl;

		public AdminProperties(ProjectSecurity componentSecurity, UserRoleProperties userRoleProperties)
		{
			this.componentSecurity = componentSecurity;
			// The getter turns the stored plain-text password into a SecureString for the control,
			// and the setter converts the edited value back before storing it.
			this.adminPasswordControl = new PasswordControl(
				PointerUtil.New(
					() => SecureStringUtil.ToSecureString(componentSecurity.AdminPassword),
					v => componentSecurity.AdminPassword = SecureStringUtil.ToUnsecuredString(v)),
				"Password");
			// The administrator role is stored by name only, so renames and deletions must be
			// followed here or the name would point at nothing.
			userRoleProperties.UserRoleRenamed += RenameUserRole;
			userRoleProperties.UserRoleDeleted += RemoveUserRole;
		}

		public void CollectProperties(IGroup properties)
		{
			properties.AddTextBox("User name", required: true)
				.Get(() => componentSecurity.AdminUserName)
				.Set(v => componentSecurity.AdminUserName = v)
				.Validate(() =>
				{
					Result nameResult = NameUtil.IsValidName(ProjectSecurity.AdminNameConfig, componentSecurity.AdminUserName);
					return nameResult.Successful
						? null
						: Validation.FromResult(ValidationType.Error, nameResult);
				});

			this.adminPasswordControl.CollectControls(properties);

			// The choices are the role names at the moment CollectProperties runs.
			KeyValueList<string> ids = KeyValueList.FromList(componentSecurity.UserRoles.Select(r => r.Name));
			properties.AddComboBox("User role", ids.Values, ids.FindKey)
				.Get(() => componentSecurity.AdminUserRoleName)
				.Set(v => componentSecurity.AdminUserRoleName = v)
				.Validate(
					() => componentSecurity.AdminUserRoleName == ""
						? Validation.FromString(ValidationType.Error, "Please select the administrator user role.")
						: null);
		}

		private void RenameUserRole(IUserRole userRole, string oldName, string newName)
		{
			// Matches on the old name, so renaming "Admin" to "Administrator" moves the
			// administrator over with it.
			if (componentSecurity.AdminUserRoleName == oldName)
				componentSecurity.AdminUserRoleName = newName;
		}

		private void RemoveUserRole(IUserRole userRole)
		{
			if (componentSecurity.AdminUserRoleName == userRole.Name)
				componentSecurity.AdminUserRoleName = "";
		}
	}
}
