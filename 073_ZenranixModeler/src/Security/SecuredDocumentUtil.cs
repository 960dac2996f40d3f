/*
 * Helpers that relate a secured document's allowed module roles to user roles and to the module
 * the document belongs to.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Security
{
	public static class SecuredDocumentUtil
	{
		public static bool OverlapsWithUserRole(this ISecuredDocument document, IUserRole userRole)
		{
			// A null document gives false before any role set is compared.
			return document != null &&
				document.AllowedRoleIds.OverlapsWith(userRole.ModuleRoleIds);
		}

		public static IList<UserRoleIdentifier> GetAllowedUserRoleIds(this ISecuredDocument document)
		{
			return document.GetProject().ComputeAllowedUserRoles(document.AllowedRoleIds);
		}

		public static void CheckAllowedRolesValid(ISecuredDocument securedDocument, IProblems problems)
		{
			var module = securedDocument.GetModule();
			// Each allowed role's parent id is resolved to a module. If any role belongs to a
			// module other than the document's own, a single CE0148 error is added at the
			// document.
			if (securedDocument.AllowedRoleIds.Any(moduleRoleId => !IdentifierUtil.Resolve<IModule>(moduleRoleId.ParentId, securedDocument).Equals(module)))
				problems.AddError(ProblemDescriptions.CE0148__PLEASE_RESELECT_ALLOWED_ROLES).At(securedDocument);
		}
	}
}
