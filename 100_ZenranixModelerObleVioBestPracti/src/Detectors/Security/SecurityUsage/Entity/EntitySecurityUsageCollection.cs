/*
 * Records, per user role, which entities each document location needs create or delete rights on,
 * and answers two questions from those records: whether a role itself uses a right, and whether
 * other roles depend on an access rule that is about to be restricted. Records come in through
 * AddEntitySecurityUsageLocation, and both queries only scan the list, so they see only what was
 * added before the call. Each query writes its steps to SecurityVisitorLogs and finishes exactly
 * one log entry per call.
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

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity
{
    public class EntitySecurityUsageCollection
    {
        /// <summary>
        /// Every recorded usage in insertion order; duplicates are kept here and are only collapsed
        /// inside the other-role check.
        /// </summary>
        private List<EntitySecurityUsageLocation> EntitySecurityUsageLocations { get; } = [];

        public void AddEntitySecurityUsageLocation(IUserRole role, EntityIdentifier entity, EntityRight entityRight, IDocumentObject location)
        {
            // Each call stores one right, so AllowCreate and AllowDelete are never both true in
            // one record; a location needing both rights takes two calls and gives two records.
            // The location is kept as its DebuggerDisplay text, so later queries compare and log
            // only that string.
            EntitySecurityUsageLocations.Add(new EntitySecurityUsageLocation
            {
                UserRole = role,
                AllowCreate = entityRight == EntityRight.AllowCreate,
                AllowDelete = entityRight == EntityRight.AllowDelete,
                Entity = entity,
                Location = location.DebuggerDisplay
            });
        }
        
        /// <summary>
        /// Returns true when any record has this entity, a role with the same Identifier (roles are
        /// matched by identifier, not by instance) and the requested flag set. AllowCreate selects
        /// the create flag, and any other right value selects the delete flag. The log entry is
        /// finished whether or not a usage is found.
        /// </summary>
        public bool GetUsageForEntity(EntityIdentifier entity, IUserRole userRole, EntityRight entityRight)
        {
            SecurityVisitorLogs.AddToCurrentEntry($"Finding usages of entity {entity} for user role {userRole.Identifier}:");
            
            var usage = EntitySecurityUsageLocations
                .Where(u => u.Entity == entity)
                .Where(u => u.UserRole.Identifier == userRole.Identifier)
                .Any(u => entityRight == EntityRight.AllowCreate ? u.AllowCreate : u.AllowDelete);

            if (usage)
            {
                var caption = entityRight == EntityRight.AllowCreate ? "Create" : "Delete";
                
                SecurityVisitorLogs.AddToCurrentEntry($"{caption} entity right is used for user role {userRole.Identifier}");
            }
            
            SecurityVisitorLogs.FinishCurrentEntry();

            return usage;
        }

        /// <summary>
        /// Returns true when restricting currentAccessRule for userRole would take the right away
        /// from another role. A record counts if it is for this entity and right, belongs to a
        /// different role, and that role shares a module role with currentAccessRule. It must also
        /// be that no other access rule of the entity, resolved for userRole, grants the same right
        /// to any of that role's module roles. Example: role B shares module role M with the
        /// current rule; if another rule also grants create to M, B keeps create and its record is
        /// dropped.
        /// </summary>
        public bool DoesOtherUserRoleUseModuleRoleForEntity([NotNull] EntityIdentifier entity, [NotNull] IUserRole userRole, AccessRule currentAccessRule, EntityRight entityRight)
        {
            var caption = entityRight == EntityRight.AllowCreate ? "create" : "delete";
            
            SecurityVisitorLogs.AddToCurrentEntry($"Checking if restricting {caption} entity right of entity {entity} for user role {userRole.Identifier} will cause issues:");
            
            // Used only for the log line below; it does not narrow the query.
            var userRoleModuleRoles = userRole.ModuleRoleIds
                .Where(m => m.ParentId == entity.ParentId)
                .ToList();
            
            SecurityVisitorLogs.AddToCurrentEntry(" - Used module roles for " + caption + " entity right: " + userRoleModuleRoles.CommaSeparated());

            // Only records of the right being checked count as use by another user role.
            var otherUsageLocations = EntitySecurityUsageLocations
                .Where(u => u.Entity == entity)
                .Where(u => entityRight == EntityRight.AllowCreate ? u.AllowCreate : u.AllowDelete)
                .Where(u => u.UserRole.Identifier != userRole.Identifier)
                .Where(u => u.UserRole.ModuleRoleIds.Intersect(currentAccessRule.ModuleRoleIds).Any())
                .Where(u => !entity.Resolve(userRole).AccessRules
                    .Where(a => a.ID != currentAccessRule.ID)
                    .Where(a => entityRight == EntityRight.AllowCreate ? a.AllowCreate : a.AllowDelete)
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
                SecurityVisitorLogs.AddToCurrentEntry($" - Rejecting recommendation entity {entity} for user role {userRole.Identifier} because the {caption} entity right is used by other user roles");
            }

            SecurityVisitorLogs.FinishCurrentEntry();
            
            return otherUsageLocations.Count != 0;
        }

    }
}
