/*
 * Tracks which module roles are still in effect: it starts with all module roles of a user role,
 * and each WithRestrictionTo returns a new object holding only their intersection with the
 * required roles, leaving this one unchanged. Example: {A, B, C} restricted to {B, C, D} gives {B,
 * C}, and then restricted to {C} gives {C}.
 */
using Zenranix.Modeler.Security;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public class RestrictedToModuleRoles
    {
        private HashSet<ModuleRoleIdentifier> UsedModuleRoleIdentifiers { get; init; } = new HashSet<ModuleRoleIdentifier>();

        public RestrictedToModuleRoles(IUserRole userRole)
        {
            UsedModuleRoleIdentifiers = userRole.ModuleRoleIds.ToHashSet();
        }

        private RestrictedToModuleRoles()
        {
        }

        public RestrictedToModuleRoles WithRestrictionTo(IEnumerable<ModuleRoleIdentifier> requiredModuleRoles)
        {
            return new RestrictedToModuleRoles
            {
                UsedModuleRoleIdentifiers = UsedModuleRoleIdentifiers.Intersect(requiredModuleRoles).ToHashSet()
            };
        }
    }
}
