/*
 * Finds access rules that give a user role more entity or member rights than the project's
 * recorded usage shows it needs, and turns each case into a best-practice recommendation.
 * DetectRecommendations builds one flat list of module, user role, entity and access rule
 * combinations, then passes that list to a member pass and an entity pass. The member pass
 * compares granted member rights with recorded reads and writes and attaches an
 * UnusedAccessRuleFixer. The entity pass does the same for create and delete rights and merges
 * both into one message per entity and role. Both passes drop a case when the usage collection's
 * check on other user roles returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Security;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecuritySubDetector;

/// <summary>
/// Detects when a specific member access is added, but not used anywhere in the project.
/// </summary>
[Service]
public class UnusedAccessRulesSubDetector : ISecuritySubDetector
{
    /// <summary>
    /// Shared by every recommendation built below through WithBestPractice, so the member and
    /// entity results carry the same category and code.
    /// </summary>
    public BestPractice BestPractice { get; } = new(BestPracticeCategory.Security, "MSX001",
        "Unused access rules",
        "#MXS001",
        BestPracticeBotCodeGroup.Security);
    
    /// <summary>
    /// Returns the member recommendations first, then the entity ones, as a new list.
    /// </summary>
    public IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(SecurityBotContext context,
        MemberSecurityUsageCollection memberSecurityUsageCollection,
        EntitySecurityUsageCollection entitySecurityUsageCollection)
    {
        // Resets the static SecurityVisitorLogs at the start of each run, before any query below
        // executes.
        SecurityVisitorLogs.Reset();

        // Cross-joins every module with every project user role. Roles with CheckSecurity off are
        // skipped, and so is any role holding the administrator module role. Each remaining pair
        // is expanded to every entity of that module and every access rule of that entity. The
        // role's module role set is built once per module and role pair, so the Overlaps checks in
        // both passes reuse it. ToList runs the join once for both passes. With no modules, roles
        // or rules, the list is empty and both passes return empty lists.
        var initialQueryResult = context.GetModulesCached()
            .SelectMany(module =>
                context.BestPracticeBotContext.Project.Security.UserRoles,
                (module, userRole) => (module, userRole))
            .Where(a => a.userRole.CheckSecurity &&
                        a.userRole.ModuleRoleIds.All(mid => mid != SystemModule.AdministratorModuleRoleId))
            .Select(a => (
                a.module,
                a.userRole,
                userRoleModuleIdsSet: a.userRole.ModuleRoleIds.ToHashSet()))
            .SelectMany(a => a.module.DomainModel.Entities,
                (a, entity) => (a, entity))
            .SelectMany(a => a.entity.AccessRules,
                (a, accessRule) => new InitialQueryResult
                {
                    Module = a.a.module,
                    UserRole = a.a.userRole,
                    Entity = a.entity,
                    UserRoleModuleIdsSet = a.a.userRoleModuleIdsSet,
                    AccessRule = accessRule
                })
            .ToList();

        // Both passes read the same materialized list, so their order does not change the results.
        var memberRecommendations = GetMemberRecommendations(memberSecurityUsageCollection, initialQueryResult);
        var entityRecommendations = GetEntityRecommendations(entitySecurityUsageCollection, initialQueryResult);

        return [.. memberRecommendations, .. entityRecommendations];
    }

    /// <summary>
    /// One row of the cross join: a single access rule on a single entity, seen from one user role.
    /// </summary>
    private class InitialQueryResult
    {
        public required IModule Module { get; init; }
        public required IUserRole UserRole { get; init; }
        public required IEntity Entity { get; init; }
        /// <summary>
        /// Set copy of UserRole.ModuleRoleIds. It lets Overlaps test quickly whether an access rule
        /// applies to the role.
        /// </summary>
        public required HashSet<ModuleRoleIdentifier> UserRoleModuleIdsSet { get; init; }
        public required AccessRule AccessRule { get; init; }
    }

    /// <summary>
    /// Produces one recommendation for each member, user role and entity whose granted rights
    /// exceed the recorded usage.
    /// </summary>
    private List<BestPracticeBotRecommendation> GetMemberRecommendations(
        MemberSecurityUsageCollection memberSecurityUsageCollection,
        List<InitialQueryResult> initialQueryResult)
    {
        using (PerformanceLogger.Measure(1000, "Detecting unused member access rules", -1, -1))
        {
            // Each row is expanded into its member accesses, and accesses granting None are
            // skipped. A rule is kept only if one of its module roles belongs to the user role.
            // Usage is then looked up per entity, member and role, and HasUnusedMemberAccessRights
            // filters the result. Grouping by the three full names merges rows where several rules
            // grant the same member to the same role. Every later step reads only the group's
            // first row, so that row's rights, usage and rule decide the description and the
            // fixer. For example, if rule A grants ReadWrite and rule B grants ReadOnly, whichever
            // comes first sets the reported rights.
            return initialQueryResult
                .SelectMany(a => a.AccessRule.MemberAccesses,
                    (a, memberAccess) => new
                    {
                        module = a.Module,
                        userRole = a.UserRole,
                        entity = a.Entity,
                        userRoleModuleIdsSet = a.UserRoleModuleIdsSet,
                        accessRule = a.AccessRule,
                        memberAccess
                    })
                .Where(a => a.memberAccess.AccessRights != MemberAccessRights.None)
                .Where(a => a.userRoleModuleIdsSet.Overlaps(a.accessRule.ModuleRoleIds.ToHashSet()))
                .Select(a => new
                {
                    a.module, a.userRole, a.entity, a.userRoleModuleIdsSet, a.accessRule, a.memberAccess,
                    accessUsed = memberSecurityUsageCollection.GetMemberUsageForEntity(a.entity.Identifier,
                        a.memberAccess.MemberId, a.userRole)
                })
                .Where(a => HasUnusedMemberAccessRights(a.memberAccess.AccessRights, a.accessUsed))
                .GroupBy(a =>
                    (a.memberAccess.MemberId.FullName, a.userRole.Identifier.FullName, a.entity.Identifier.FullName),
                    a => new
                    {
                        memberAccess = a.memberAccess, userRole = a.userRole, entity = a.entity,
                        accessUsed = a.accessUsed, accessRule = a.accessRule
                    })
                .Select(grouping => new
                {
                    memberAccess = grouping.First().memberAccess,
                    grouping
                })
                .Select(a => new { a.grouping, scopeAccessRights = a.grouping.First().memberAccess.AccessRights })
                .Where(a => !memberSecurityUsageCollection.DoesOtherUserRoleUseModuleRoleForAccessToMember(
                    a.grouping.First().entity.Identifier, a.grouping.First().memberAccess.MemberId,
                    a.grouping.First().userRole,
                    a.grouping.First().accessRule,
                    a.scopeAccessRights))
                .Select(a => new
                {
                    a.grouping, a.scopeAccessRights,
                    grantedBy = a.grouping.First().accessRule.ModuleRoleIds.Intersect(a.grouping.First().userRole
                        .ModuleRoleIds)
                })
                .Select(a => new
                {
                    a.grouping, a.scopeAccessRights, a.grantedBy,
                    description = MemberDescription(a.grouping.First().entity,
                        a.grouping.First().memberAccess.Member, a.grouping.First().userRole, a.scopeAccessRights,
                        a.grouping.First().accessUsed, a.grantedBy)
                })
                .Select(a => BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(BestPractice)
                    .WithShortDescriptionForL1(a.description)
                    .WithL2Identified(a.description)
                    .WithL2HowToFix("Restrict access")
                    .WithL2PotentialImpact("A user could misuse their privileges")
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.For(a.grouping.First().entity))
                    .WithFixer(new UnusedAccessRuleFixer(a.grouping.First().entity, a.grouping.First().accessUsed,
                        a.grouping.First().memberAccess, a.grouping.First().userRole))
                    .Build()
                )
                .ToList();
        }
    }

    /// <summary>
    /// Same idea as the member pass, but for the AllowCreate and AllowDelete flags of access rules.
    /// The result is one recommendation per entity and user role, with no fixer attached.
    /// </summary>
    private List<BestPracticeBotRecommendation> GetEntityRecommendations(
        EntitySecurityUsageCollection entitySecurityUsageCollection,
        List<InitialQueryResult> initialQueryResult)
    {
        using (PerformanceLogger.Measure(1000, "Detecting unused entity access rules", -1, -1))
        {
            // Keeps rules that allow create and apply to the role, and only where the usage
            // collection reports no create usage for that entity and role. The rows are grouped by
            // role and entity full names, and the first rule in each group feeds the other-role
            // check and the granted-by intersection. The query is lazy and runs only when the
            // ToList at the end enumerates it, inside the measurement scope.
            var createRecommendations = initialQueryResult
                .Select(a => (a, a.AccessRule.AllowCreate))
                .Where(a => a.AllowCreate)
                .Where(a => a.a.UserRoleModuleIdsSet.Overlaps(a.a.AccessRule.ModuleRoleIds.ToHashSet()) == true)
                .Select(a => (a.a,
                    hasUsage: entitySecurityUsageCollection.GetUsageForEntity(a.a.Entity.Identifier, a.a.UserRole,
                        EntityRight.AllowCreate)))
                .Where(a => !a.hasUsage)
                .GroupBy(a => (a.a.UserRole.Identifier.FullName, a.a.Entity.Identifier.FullName),
                    a => (hasUsage: true, a.a.UserRole, a.a.Entity, a.a.AccessRule))
                .Select(grouping => new { grouping, userRole = grouping.First().UserRole })
                .Select(a => new { a.grouping, a.userRole, entity = a.grouping.First().Entity })
                .Where(a => !entitySecurityUsageCollection.DoesOtherUserRoleUseModuleRoleForEntity(
                    a.entity.Identifier, a.userRole, a.grouping.First().AccessRule, EntityRight.AllowCreate))
                .Select(a => new
                {
                    a.grouping, a.userRole, a.entity,
                    grantedBy = a.grouping.First().AccessRule.ModuleRoleIds.Intersect(a.userRole.ModuleRoleIds)
                })
                .Select(a => new EntityRecommendation
                {
                    Entity = a.entity,
                    UserRole = a.userRole,
                    EntityRight = EntityRight.AllowCreate,
                    GrantedBy = a.grantedBy
                });

            // Mirror of the create query above, using AllowDelete and EntityRight.AllowDelete
            // throughout.
            var deleteRecommendations = initialQueryResult
                .Select(a => (a, a.AccessRule.AllowDelete))
                .Where(a => a.AllowDelete)
                .Where(a => a.a.UserRoleModuleIdsSet.Overlaps(a.a.AccessRule.ModuleRoleIds.ToHashSet()) == true)
                .Select(a => (a.a,
                    hasUsage: entitySecurityUsageCollection.GetUsageForEntity(a.a.Entity.Identifier, a.a.UserRole,
                        EntityRight.AllowDelete)))
                .Where(a => !a.hasUsage)
                .GroupBy(a => (a.a.UserRole.Identifier.FullName, a.a.Entity.Identifier.FullName),
                    a => (hasUsage: true, a.a.UserRole, a.a.Entity, a.a.AccessRule))
                .Select(grouping => new { grouping, userRole = grouping.First().UserRole })
                .Select(a => new { a.grouping, a.userRole, entity = a.grouping.First().Entity })
                .Where(a => !entitySecurityUsageCollection.DoesOtherUserRoleUseModuleRoleForEntity(
                    a.entity.Identifier, a.userRole, a.grouping.First().AccessRule, EntityRight.AllowDelete))
                .Select(a => new
                {
                    a.grouping, a.userRole, a.entity,
                    grantedBy = a.grouping.First().AccessRule.ModuleRoleIds.Intersect(a.userRole.ModuleRoleIds)
                })
                .Select(a => new EntityRecommendation
                {
                    Entity = a.entity,
                    UserRole = a.userRole,
                    EntityRight = EntityRight.AllowDelete,
                    GrantedBy = a.grantedBy
                });


            // Combines the create and delete findings and groups them by the entity and role
            // objects, not by full names. This way a single entity and role gets one message.
            // Example: if both create and delete are unused for the same pair, allowCreate and
            // allowDelete are both true and the "create and delete" text is used. The granted-by
            // module roles from both rights are joined and de-duplicated.
            return createRecommendations.Concat(deleteRecommendations)
                .GroupBy(recommendations => (recommendations.Entity, recommendations.UserRole))
                .Select(grouping => new { grouping, entity = grouping.First().Entity })
                .Select(a => new { a.grouping, a.entity, userRole = a.grouping.First().UserRole })
                .Select(a => new
                {
                    a.grouping, a.entity, a.userRole,
                    allowCreate = a.grouping.Any(r => r.EntityRight == EntityRight.AllowCreate),
                })
                .Select(a => new
                {
                    a.grouping, a.entity, a.userRole, a.allowCreate,
                    allowDelete = a.grouping.Any(r => r.EntityRight == EntityRight.AllowDelete),
                })
                .Select(a => new
                {
                    a.grouping, a.entity, a.userRole, a.allowCreate,
                    a.allowDelete,
                    grantedBy = a.grouping.SelectMany(r => r.GrantedBy).Distinct(),
                })
                .Select(a => new
                {
                    a.grouping, a.entity, a.userRole, a.allowCreate, a.allowDelete,
                    a.grantedBy,
                    description = EntityDescription(a.entity, a.userRole, a.allowCreate, a.allowDelete, a.grantedBy)
                })
                .Select(a =>
                    BestPracticeBotRecommendation.CreateBuilder()
                        .WithBestPractice(BestPractice)
                        .WithShortDescriptionForL1(a.description)
                        .WithL2Identified(a.description)
                        .WithL2HowToFix("Restrict access")
                        .WithL2PotentialImpact("A user could misuse their privileges")
                        .WithCauseLocation(RecommendationAnalyticsCauseLocation.For(a.entity))
                        .Build()
                )
                .ToList();
        }
    }

    /// <summary>
    /// One unused right, create or delete, for an entity and role, held before the two rights are
    /// merged.
    /// </summary>
    private class EntityRecommendation
    {
        public required IEntity Entity { get; init; }
        public required EntityRight EntityRight { get; init; }
        public required IUserRole UserRole { get; init; }
        /// <summary>
        /// Intersection of the rule's module roles with the role's module roles. It stays a
        /// deferred Intersect until it is enumerated.
        /// </summary>
        public required IEnumerable<ModuleRoleIdentifier> GrantedBy { get; init; }
    }

    /// <summary>
    /// Builds the member message from the granted and used rights, both taken from the group's
    /// first row.
    /// </summary>
    private static string MemberDescription(
        INamedObject entity,
        INamedObject member,
        INamedObject userRole,
        MemberAccessRights granted,
        MemberAccessRights used,
        IEnumerable<ModuleRoleIdentifier> moduleRoleIdentifiers)
    {
        // Example: granted ReadWrite and used ReadOnly selects the "write access ... but is not
        // written to" text. Granted ReadOnly or ReadWrite with used None selects the "not used"
        // text. Any other pair yields an empty string, which still gets the granted-by suffix.
        var description =
            (granted, used) switch
            {
                (MemberAccessRights.ReadOnly or MemberAccessRights.ReadWrite, MemberAccessRights.None) =>
                    $"Member '{member.Name}' of entity '{entity.Name}' has access granted to role '{userRole.Name}' but is not used.",
                (MemberAccessRights.ReadWrite, MemberAccessRights.ReadOnly) =>
                    $"Member '{member.Name}' of entity '{entity.Name}' has write access granted to role '{userRole.Name}' but is not written to.",
                _ => ""
            };

        // The module role list is appended for every outcome, including the empty one.
        return AppendGrantedByModuleRolesToDescription(description, moduleRoleIdentifiers);
    }

    /// <summary>
    /// Builds the entity message from which rights were found unused for the entity and role.
    /// </summary>
    private static string EntityDescription(
        INamedObject entity,
        INamedObject userRole,
        bool allowCreate,
        bool allowDelete,
        IEnumerable<ModuleRoleIdentifier> moduleRoleIdentifiers)
    {
        // The merge step produces at least one create or delete entry per group, so the (false,
        // false) fallback is not reached from GetEntityRecommendations.
        var description = (allowCreate, allowDelete) switch
        {
            (true, true) =>
                $"Entity '{entity.Name}' has create and delete rights granted to role '{userRole.Name}' but is not used.",
            (true, false) =>
                $"Entity '{entity.Name}' has create rights granted to role '{userRole.Name}' but is not created.",
            (false, true) =>
                $"Entity '{entity.Name}' has delete rights granted to role '{userRole.Name}' but is not deleted.",
            _ => ""
        };

        return AppendGrantedByModuleRolesToDescription(description, moduleRoleIdentifiers);
    }

    /// <summary>
    /// Appends a sentence listing the granting module roles by full name, separated by commas.
    /// </summary>
    private static string AppendGrantedByModuleRolesToDescription(string description,
        IEnumerable<ModuleRoleIdentifier> moduleRoleIdentifiers)
    {
        var modulesRoles = moduleRoleIdentifiers.Select(mid => mid.FullName).ToList();
        // The plural "s" is added only for more than one role. Example: two ids produce " Granted
        // by module roles X, Y.", and one id produces " Granted by module role X.". With no ids
        // the list part is empty.
        description +=
            $" Granted by module role{(modulesRoles.Count > 1 ? "s" : "")} {string.Join(", ", modulesRoles)}.";
        return description;
    }

    /// <summary>
    /// Decides whether granted member rights go beyond the recorded usage.
    /// </summary>
    private static bool HasUnusedMemberAccessRights(MemberAccessRights granted, MemberAccessRights used)
    {
        // Returns true when something is granted but nothing is used, or when ReadWrite is granted
        // but only reads are used. Example: granted ReadWrite with used ReadWrite returns false,
        // and granted ReadWrite with used None returns true.
        return used switch
        {
            MemberAccessRights.None when granted != MemberAccessRights.None => true,
            MemberAccessRights.ReadOnly when granted == MemberAccessRights.ReadWrite => true,
            _ => false
        };
    }
}
