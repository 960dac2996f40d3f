using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Security
{
    public partial class UnusedAccessRuleFixer
    {
        /// <summary>
        /// Lowers the member's rights in the access rule to what the user role actually uses. When
        /// the rule also grants through module roles outside that user role, those module roles
        /// move to a copy of the rule first, so their rights stay as they were.
        /// </summary>
        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation)
        {
            var accessRule = MemberAccess.Container;
            var otherModuleRoleIds = accessRule.ModuleRoleIds.Where(IsNotRestrictedModuleRole).ToList();
            if (otherModuleRoleIds.Any())
            {
                var copy = (AccessRule)cloner.Clone(accessRule, Entity, typeof(IAccessRuleContainer),
                    new Dictionary<IStorageObject, IStorageObject>(), false);
                Entity.AccessRules.Add(copy);
                copy.SetModuleRoleIds(otherModuleRoleIds);
                accessRule.SetModuleRoleIds(accessRule.ModuleRoleIds.Where(id => !IsNotRestrictedModuleRole(id)).ToList());
            }

            MemberAccess.AccessRights = UpdatedMemberAccessRights;
            return new BestPracticeBotFixResult(recommendation.Code,
                $"Restricted access to '{MemberAccess.Member.Name}' of '{Entity.Name}' to {UpdatedMemberAccessRights} for user role '{RestrictForUserRole.Name}'");
        }
    }
}
