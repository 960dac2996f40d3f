/*
 * Keeps one entity's project-level access rules in an undo-aware list and resolves that entity
 * through the identifier each subclass supplies. Check reports these rules only when the project's
 * security level is CheckEverything. ApplyToSystemModule makes the entity's own rule list match
 * this container's rules.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// Base implementation of the <see cref="IAccessRuleContainer"/> interface.
	/// </summary>
	[ModelClass("Security", "AccessRuleContainerBase")]
	public abstract class AccessRuleContainerBase : DocumentObject<ProjectSecurity>, IAccessRuleContainer
	{
		private const string LOCATION_DETAILS = "File access tab";
        #region Fields
        private readonly UndoAwareList<AccessRule> accessRules;
        #endregion

        #region Constructor
        protected AccessRuleContainerBase(ProjectSecurity container)
            : base(container)
        {
            // The list belongs to this object, so additions and removals of rules are recorded for
            // undo.
            this.accessRules = new UndoAwareList<AccessRule>(this, false);
        }
        #endregion

        #region Methods
        public IEntity GetEntity()
        {
            // Which entity this is depends entirely on the subclass's EntityId; resolution happens
            // in this object's context on every call, nothing is cached.
            return EntityId.Resolve(this);
        }

		public bool AreAccessRulesEditable { get { return true; } }
		public bool AreAccessRuleXPathConstraintsEditable { get { return true; } }
        #endregion

        #region Properties

        protected abstract EntityIdentifier EntityId { get; }

        [ModelProperty("AccessRules", RetentionType.Main, Mergeable = true)]
        public System.Collections.Generic.IList<AccessRule> AccessRules { get { return this.accessRules; } }
        #endregion

        public void Check(IProblems problems)
		{
			// Check for module roles in entity access rules
			if (Container.SecurityLevel == SecurityLevel.CheckEverything)
			{
				// Any rule at all triggers the deprecation notice, even a single one.
				if (this.accessRules.Any())
					problems
						.LegacyAddDeprecation("Specifying project-level access rules for {0} is deprecated. Please create a specialized entity for each use case and configure access rules for those entities instead.", Description.TypeAndName(this.GetEntity(), true, true))
						.At(this, LOCATION_DETAILS);

				// Warns when any rule grants access to the System module's user role, which is
				// resolved in this object's context for each rule checked.
				if (this.accessRules.Any(a => a.ModuleRoles.Contains(SystemModule.UserModuleRoleId.Resolve(this))))
					problems
						.AddWarning(ProblemDescriptions.CW0149__ACCESS_RULES_EXIST_WITH_MODULE_ROLE_SYSTEMUSER(Description.TypeAndName(this.GetEntity(), true, true)))
						.At(this, LOCATION_DETAILS);
			}
		}

		public void ApplyToSystemModule()
		{
			var entity = this.GetEntity();
			// Clearing first means repeated calls leave the entity with exactly this container's
			// rules instead of adding duplicates.
			entity.AccessRules.Clear();
			// Each rule is copied with the entity as its new owner, so the entity never shares
			// rule objects with this container.
			entity.AccessRules.AddRange(this.AccessRules.Select(a => Replicator.MakeCopy(a, entity)));
		}
	}
}
