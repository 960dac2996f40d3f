/*
 * Does for entity members what the entity collection does for create and delete rights: it records
 * per role which access level each location needs on a member. It then reports the strongest level
 * a role uses and whether other roles rely on an access rule that is about to be restricted.
 * Queries only read records added earlier, and each one finishes one SecurityVisitorLogs entry.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member
{
    public class MemberSecurityUsageCollection
    {
        /// <summary>
        /// Every recorded member usage in insertion order; duplicates are kept.
        /// </summary>
        private List<MemberSecurityUsageLocation> MemberSecurityUsageLocations { get; } = [];
        
        public void AddMemberSecurityUsageLocation(IUserRole role, EntityIdentifier entity, Identifier member, MemberAccessRights kind,
            IDocumentObject location)
        {
            MemberSecurityUsageLocations.Add(new MemberSecurityUsageLocation
            {
                UserRole = role,
                MemberIdentifier = member,
                MemberAccessRights = kind,
                Entity = entity,
                Location = location.DebuggerDisplay
            });
        }

        /// <summary>
        /// Folds the matching records into the strongest access, starting from None: ReadWrite
        /// always wins, ReadOnly only replaces None, and any other value leaves the running result
        /// as it is. Example: records ReadOnly, ReadWrite, ReadOnly give None to ReadOnly to
        /// ReadWrite to ReadWrite. With no matching record the result is None, and each matching
        /// record is logged inside the fold.
        /// </summary>
        public MemberAccessRights GetMemberUsageForEntity(EntityIdentifier entity, Identifier member, IUserRole userRole)
        {
            SecurityVisitorLogs.AddToCurrentEntry($"Finding usages of member {member} of entity {entity} for user role {userRole.Identifier}:");
            
            var access = MemberSecurityUsageLocations
                .Where(u => u.MemberIdentifier == member)
                .Where(u => u.Entity == entity)
                .Where(u => u.UserRole.Identifier == userRole.Identifier)
                .Aggregate(MemberAccessRights.None, (a, c) =>
                {
                    SecurityVisitorLogs.AddToCurrentEntry($" - {c.MemberAccessRights}: {c.Location}");
                    
                    return c.MemberAccessRights switch
                    {
                        MemberAccessRights.ReadOnly when a == MemberAccessRights.None => MemberAccessRights.ReadOnly,
                        MemberAccessRights.ReadWrite => MemberAccessRights.ReadWrite,
                        _ => a
                    };
                });
            
            SecurityVisitorLogs.AddToCurrentEntry($"Access {access} is used for user role {userRole.Identifier}");
            SecurityVisitorLogs.FinishCurrentEntry();

            return access;
        }

        /// <summary>
        /// Works like the entity check but also matches on member, and the access level must equal
        /// accessRights exactly, so a ReadWrite record does not count when ReadOnly is checked. A
        /// record is dropped when another access rule of the entity, resolved for userRole, gives
        /// this member any access other than None to one of the other role's module roles.
        /// </summary>
        public bool DoesOtherUserRoleUseModuleRoleForAccessToMember([NotNull] EntityIdentifier entity, [NotNull] Identifier member,
            [NotNull] IUserRole userRole, AccessRule currentAccessRule, MemberAccessRights accessRights)
        {
            SecurityVisitorLogs.AddToCurrentEntry($"Checking if restricting access to {member} of entity {entity} for user role {userRole.Identifier} will cause issues:");
            
            // Used only for the log line below; it does not narrow the query.
            var userRoleModuleRoles = userRole.ModuleRoleIds
                .Where(m => m.ParentId == entity.ParentId)
                .ToList();
            
            SecurityVisitorLogs.AddToCurrentEntry(" - Used module roles for access to this member: " + userRoleModuleRoles.CommaSeparated());
            
            var otherUsageLocations = MemberSecurityUsageLocations
                .Where(u => u.MemberIdentifier == member)
                .Where(u => u.Entity == entity)
                .Where(u => u.UserRole.Identifier != userRole.Identifier)
                .Where(u => u.UserRole.ModuleRoleIds.Intersect(currentAccessRule.ModuleRoleIds).Any())
                .Where(u => u.MemberAccessRights == accessRights)
                .Where(u => !entity.Resolve(userRole).AccessRules
                    .Where(a => a.ID != currentAccessRule.ID)
                    .Where(a => a.MemberAccesses.First(ma => ma.MemberId == member).AccessRights != MemberAccessRights.None)
                    .Where(a => u.UserRole.ModuleRoleIds.Intersect(a.ModuleRoleIds).Any()).Any()
                )
                .DistinctBy(u => new
                {
                    u.UserRole.Identifier,
                    u.Location
                })
                .ToList();

            foreach (var l in otherUsageLocations)
            {
                SecurityVisitorLogs.AddToCurrentEntry($" - User role {l.UserRole.Identifier}: {l.Location}");
            }
            
            if (otherUsageLocations.Count != 0)
            {
                SecurityVisitorLogs.AddToCurrentEntry($" - Rejecting recommendation for {member} of entity {entity} for user role {userRole.Identifier} because the access rule is used by other user roles");
            }
            
            SecurityVisitorLogs.FinishCurrentEntry();

            return otherUsageLocations.Count != 0;
        }
    }
}
