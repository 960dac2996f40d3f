/*
 * Finds places in the domain model where one role gets different access rights to the same entity
 * member under the same XPath constraint, and reports each case as a security recommendation. It
 * walks every cached module's entities, then their access rules, then each rule's module roles and
 * member accesses. These flattened tuples are grouped by entity, role, member and constraint text.
 * Only groups holding more than one distinct rights value become recommendations.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecuritySubDetector;

[Service]
public class ConflictingAccessRulesSubDetector : ISecuritySubDetector
{
    /// <summary>
    /// Every recommendation this detector builds carries this value, and its CodeDescription also
    /// fills the L2 identified text.
    /// </summary>
    public BestPractice BestPractice { get; } = new BestPractice(
        BestPracticeCategory.Security,
        "MSX002",
        "Conflicting access rules",
        "#MXS002",
        BestPracticeBotCodeGroup.Security
    );
    
    public IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(SecurityBotContext context, MemberSecurityUsageCollection memberSecurityUsageCollection, EntitySecurityUsageCollection entitySecurityUsageCollection)
    {
        // The query is deferred, so the ToList at the end runs it inside this using scope and the
        // measurement covers the full evaluation rather than just building the query.
        using var _ = PerformanceLogger.Measure(1000, "Detecting conflicting access rules", -1, -1);
        // Rules whose XPath constraint is null share one group key. Example: two unconstrained
        // rules on entity E for role R give member M two different rights, so they form one group
        // with two distinct values and yield one recommendation. If both rules gave the same
        // rights, the group has one distinct value and is dropped. Member and role names come from
        // the group's first element, and the entity name comes from the key.
        return context.GetModulesCached()
            .SelectMany(
                module => module.DomainModel.Entities,
                (module, entity) => new { module, entity }
            )
            .SelectMany(
                a => a.entity.AccessRules,
                (a, accessRule) => new { a, accessRule }
            )
            .SelectMany(
                a => a.accessRule.ModuleRoleIds,
                (a, accessRuleModuleRole) => new { a, accessRuleModuleRole }
            )
            .SelectMany(
                a => a.a.accessRule.MemberAccesses,
                (a, memberAccess) => new { a, memberAccess }
            )
            .GroupBy(
                a => new {
                    entity = a.a.a.a.entity.Identifier.FullName,
                    role = a.a.accessRuleModuleRole.FullName,
                    member = a.memberAccess.MemberId.FullName,
                    xPathConstraint = a.a.a.accessRule?.XPathConstraint?.ToString()
                },
                a => new {
                    a.a.a.accessRule,
                    a.a.accessRuleModuleRole,
                    member = a.memberAccess,
                    a.a.a.a.entity
                }
            )
            .Where(grouping => grouping.DistinctBy(r => r.member.AccessRights).Count() > 1)
            .Select(grouping => new { grouping, member = grouping.First().member.Member })
            .Select(a => new { a, role = a.grouping.First().accessRuleModuleRole.Name })
            .Select(a => new { a, entity = a.a.grouping.Key.entity })
            .Select(a => BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1($"Member '{a.a.a.member!.Name}' of entity '{a.entity}' has conflicting access rules for role '{a.a.role}'")
                .WithL2Identified(BestPractice.CodeDescription)
                .WithL2HowToFix("Merge overlapping rules")
                .WithL2PotentialImpact("Conflicting access rules could cause unexpected behaviour")
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.For(a.a.a.grouping.First().entity))
                .Build()
            )
            .ToList();
    }
}
