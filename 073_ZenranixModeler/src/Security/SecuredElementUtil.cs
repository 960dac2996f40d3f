/*
 * Extension helpers that relate a secured element's allowed module roles to user roles and to the
 * element's own module.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    public static class SecuredElementUtil
    {
        public static bool OverlapsWithUserRole(this ISecuredElement element, IUserRole userRole)
        {
            // A null element yields false.
            return element != null && element.AllowedRoleIds.OverlapsWith(userRole.ModuleRoleIds);
        }
        
        public static IList<UserRoleIdentifier> GetAllowedUserRoleIds(this ISecuredElement element)
        {
            return ProjectUtil.ComputeAllowedUserRoles(element.GetProject(), element.AllowedRoleIds);
        }

        public static IEnumerable<ModuleRoleIdentifier> GetMissingModuleRoleIds(this ISecuredElement element)
        {
            var module = element.GetModule();
            // Lazy: an allowed role counts as missing when its parent identifier resolves to a
            // module other than the element's own, so roles from other modules are returned.
            return element.AllowedRoleIds.Where(moduleRoleId => moduleRoleId.ParentId.Resolve<IModule>(element) != module);
        }

        public static void CheckAllowedRolesValid(ISecuredElement element, IProblems problems)
        {
            // Adds at most one error, however many roles are missing.
            if (GetMissingModuleRoleIds(element).Any())
            {
                problems.AddError(ProblemDescriptions.CE0148__ALLOWED_ROLES_NEED_TO_BE_UPDATED).At(element);
            }
        }
    }
}
