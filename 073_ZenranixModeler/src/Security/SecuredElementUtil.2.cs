using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// Defines extension methods related to <see cref="ISecuredElement"/>
	/// </summary>
	public static class SecuredElementUtil
	{
		/// <summary>
		/// Returns whether this <see cref="ISecuredElement"/> has at least one allowed user role in
		/// common with this user role.
		/// </summary>
		/// <param name="element">The element that determines the access.</param>
		/// <param name="userRole">The user role which must overlap with the element's allowed users.</param>
		public static bool OverlapsWithUserRole(this ISecuredElement element, IUserRole userRole)
		{
			// A null element overlaps with no role; a null userRole is not checked.
			return element != null ? element.AllowedRoleIds.OverlapsWith(userRole.ModuleRoleIds) : false;
		}

		/// <summary>
		/// Checks that this <see cref="ISecuredElement"/> has allowed user role not from its own <see cref="IModule"/>
		/// </summary>
		/// <param name="element">The element that determines the access.</param>
		/// <param name="problems">Problems are registered in this container.</param>
		public static void CheckAllowedRolesValid(ISecuredElement element, IProblems problems)
		{
			IModule module = element.GetModule();

			// One role from another module is enough to report the error once; each role's parent
			// module is compared with the element's own module.
			if (element.AllowedRoleIds.Any(moduleRoleId => !moduleRoleId.ParentId.Resolve<IModule>(element).Equals(module)))
			{
				problems
					.AddError(ProblemDescriptions.CE0148__PLEASE_RESELECT_ALLOWED_ROLES)
					.At(element);
			}
		}

		/// <summary>
		/// Computes all allowed user roles (including module roles).
		/// </summary>
		/// <param name="element">The element that determines the access.</param>
		/// <returns>All user roles that may have access.</returns>
		public static IList<UserRoleIdentifier> GetAllowedUserRoleIds( this ISecuredElement element )
		{
			// The result includes the user roles that contain any of the element's allowed module
			// roles.
			return element.GetProject().ComputeAllowedUserRoles(element.AllowedRoleIds);
		}
	}
}
