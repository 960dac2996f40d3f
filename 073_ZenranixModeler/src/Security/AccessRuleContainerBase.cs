/*
 * Base for project-level holders of access rules tied to one entity, which subclasses name through
 * EntityId. The rules live in an undo-aware list owned by this object. Check reports on them only
 * when the project checks everything, and ApplyToSystemModule copies them onto the resolved
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [ModelClass("Security", "AccessRuleContainerBase", SdkName = "Security$AccessRuleContainerBase")]
    public abstract class AccessRuleContainerBase : DocumentObject<ProjectSecurity>, IAccessRuleContainer, ICheckable {
        private readonly UndoAwareList<AccessRule> accessRules;

        protected abstract EntityIdentifier EntityId { get; }

        public IEntity GetEntity() {
            return EntityId.Resolve(this);
        }

        public bool AreAccessRulesEditable => true;

        public bool AreAccessRuleXPathConstraintsEditable => true;
        
        private const string LOCATION_DETAILS = "File access tab";

        public void Check(IProblems problems)
        {
            // Both checks run only at the CheckEverything level; at other levels nothing is
            // reported, even if rules exist.
            if (Container.SecurityLevel == Zenranix.Modeler.Projects.Security.SecurityLevel.CheckEverything)
            {
                if (accessRules.Any())
                {
                    problems.AddDeprecation(ProblemDescriptions.CE9810__PROJECT_LEVEL_ACCESS_RULE_DEPRECATION(Description.TypeAndName(GetEntity(), true)))
                        .At(this, LOCATION_DETAILS);
                }
                // Warns if any rule lists the System user module role, resolved against this
                // object.
                if (accessRules.Any(a => a.ModuleRoles.Contains(SystemModule.UserModuleRoleId.Resolve(this))))
                {
                    problems.AddWarning(ProblemDescriptions.CW0149__ACCESS_RULES_EXIST_WITH_MODULE_ROLE_SYSTEMUSER(Description.TypeAndName(GetEntity(), true)))
                        .At(this, LOCATION_DETAILS);
                }
            }
        }

        public void ApplyToSystemModule()
        {
            // Replaces the entity's rules instead of merging: existing ones are cleared first,
            // then a copy of each rule here, made for that entity, is added in the same order.
            var entity = this.GetEntity();
            entity.AccessRules.Clear();
            entity.AccessRules.AddRange(AccessRules.Select(a => a.MakeCopy(entity)));
        }

        protected AccessRuleContainerBase(ProjectSecurity container) : base(container) {
            this.accessRules = new UndoAwareList<AccessRule>(this);
        }

        [ModelProperty("AccessRules", RetentionType.Save, SdkName = "accessRules", Mergeable = true)]
        public IList<AccessRule> AccessRules => accessRules;
    }
}
