/*
 * Builds the controls for anonymous access: a yes/no switch and the role that anonymous users get.
 * Handlers subscribed to UserRoleProperties keep the stored role name valid when that role is
 * renamed or deleted.
 */
using System.Linq;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	internal class AnonymousProperties
	{
		private readonly ProjectSecurity security;

		public AnonymousProperties(ProjectSecurity security, UserRoleProperties userRoleProperties)
		{
			this.security = security;

			userRoleProperties.UserRoleRenamed += RenameUserRole;
			userRoleProperties.UserRoleDeleted += RemoveUserRole;
		}

		public void CollectProperties(IGroup properties)
		{
			properties.AddRadioButtonsBool("Allow anonymous users", "Yes", "No")
				.Get(() => security.EnableGuestAccess)
				.Set(v => security.EnableGuestAccess = v);

			properties //
				.AddLabel("If anonymous users is enabled, signing in is not necessary.")
				.IndentControlMargin();

			KeyValueList<string> ids = KeyValueList.FromList(security.UserRoles.Select(r => r.Name));
			// Whether the combo box can be edited depends on EnableGuestAccess as it is when the
			// controls are built. A missing role is an error only while anonymous access is
			// enabled.
			properties.AddComboBox("Anonymous user role", ids.Values, ids.FindKey)
				.Get(() => security.GuestUserRoleName)
				.Set(v => security.GuestUserRoleName = v)
				.Editable(security.EnableGuestAccess)
				.Validate(() => security.EnableGuestAccess && security.GuestUserRoleName == ""
					? Validation.FromString(ValidationType.Error, "Please select the user role for anonymous users.")
					: null);
		}

		private void RenameUserRole(IUserRole userRole, string oldName, string newName)
		{
			// Roles are stored by name, so a rename of the chosen role must be copied here.
			if (security.GuestUserRoleName == oldName)
				security.GuestUserRoleName = newName;
		}

		private void RemoveUserRole(IUserRole userRole)
		{
			// Clearing to "" makes the validation above report a missing role while anonymous
			// access is on.
			if (security.GuestUserRoleName == userRole.Name)
				security.GuestUserRoleName = "";
		}
	}
}
