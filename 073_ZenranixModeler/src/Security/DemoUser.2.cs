/*
 * Describes a demo user with a user name, password, entity and user roles, each held in an
 * undo-aware field. CollectUsages reports the entity and every role as references. Check requires
 * a name that differs from the administrator's and is no longer than the System.User name
 * attribute, an entity that CheckEntity accepts, and at least one role.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects.Security;
using System.Linq;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
	/// <summary>
	/// A demo user of the project security.
	/// </summary>
	[SelectableElement]
	[ModelClass("Security", "DemoUserImpl")]
	public class DemoUser : DocumentObject<IProjectSecurity>, IDemoUserInternal
	{
        #region ctor

		public DemoUser(IProjectSecurity container)
			: base(container)
		{
			// The defaults are empty strings and a null entity; Check reports the missing entity
			// (CE0061) and, through the empty role list, CE0062.
			_userName = new UndoAware<string>(this, "", false);
			_password = new UndoAware<string>(this, "", false);
			_entityId = new UndoAware<EntityIdentifier>(this, null, false);
			userRoleIds = new UndoAwareList<UserRoleIdentifier>(this, false);
		}

        #endregion 

        #region private fields

		private readonly UndoAware<string> _userName;
		private readonly UndoAware<string> _password;
		private readonly UndoAware<EntityIdentifier> _entityId;
		private readonly UndoAwareList<UserRoleIdentifier> userRoleIds;

        #endregion

        #region properties

		[UINameProperty]
		[ModelProperty("UserName", RetentionType.CompleteBeforeMain)]
		public string UserName
		{
			get => _userName.Value;
			set => _userName.Value = value;
		}

		[ModelProperty("Password", RetentionType.CompleteBeforeMain)]
		public string Password
		{
			get => _password.Value;
			set => _password.Value = value;
		}

		[ModelProperty("Entity", RetentionType.CompleteBeforeMain)]
		public EntityIdentifier EntityId
		{
			get => _entityId.Value;
			set => _entityId.Value = value;
		}

		[ModelProperty("UserRoles", RetentionType.CompleteBeforeMain)]
		public IList<UserRoleIdentifier> UserRoleIds
		{
			get => userRoleIds;
		}
        
        #endregion
        
        #region methods

        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, EntityId, "Entity");

            // Each role identifier is recorded as its own usage under "User roles".
            foreach (UserRoleIdentifier id in UserRoleIds)
                usages.AddUsage(this, id, "User roles");
        }
		/// <summary>
		/// Check the user.
		/// </summary>
		/// <param name="problems">The list of problems reported</param>
		public void Check(IProblems problems)
		{
			// Exact, case-sensitive string comparison with the administrator's user name.
			if (UserName == Container.AdminUserName)
				problems.AddError(ProblemDescriptions.CE0059__IT_NOT_ALLOWED_TO_USE_ADMINISTRATOR_USER_NAME_AS_DEMO_USER_NAME(Container.AdminUserName))
					.At(this);

			// The limit comes from the System.User name attribute; with a length of 100, a
			// 101-character name is an error.
			int maxUserNameLength = GetMaxUserNameLength(this);
			if (UserName.Length > maxUserNameLength)
				problems.AddError(ProblemDescriptions.CE0060__DEMO_USER_NAME_CANNOT_BE_LONGER_THAN_CHARACTERS(maxUserNameLength.ToString()))
					.At(this);

			if (EntityId == null)
				problems.AddError(ProblemDescriptions.CE0061__NO_ENTITY_SELECTED).At(this);
			else
				ProblemsUtil.AddErrorIfFailed(problems, CheckEntity(GetProject(), EntityId.Resolve(Container))).At(this);

			if (userRoleIds.Count == 0)
				problems.AddError(ProblemDescriptions.CE0062__NO_USER_ROLES_SELECTED).At(this);
		}

		internal const string ENTITY_MUST_BE_SYSTEM_USER_SPECIALIZATION_MESSAGE = "The entity should be System.User or a specialization.";
		internal const string VALIDATION_RULES_NOT_ALLOWED_MESSAGE = "The entity and its generalizations cannot contain Required or Unique validation rules.";

		internal static Result CheckEntity(IProject project, IEntity entity)
		{
			// The result is chosen in order: System.User itself passes at once, anything that is
			// not a specialization of it fails, and otherwise its generalization chain is checked.
			IEntity systemUser = project.Resolve<IEntity>(SystemModule.UserId);

			if (entity == systemUser)
				return Result.Success();

			if (!entity.IsSpecializationOf(systemUser))
				return Result.Failure(ENTITY_MUST_BE_SYSTEM_USER_SPECIALIZATION_MESSAGE);

			// The walk starts at the entity and stops before System.User or at a null
			// generalization. For C extends B extends System.User, C and B are checked but
			// System.User's own rules are not.
			for (IEntity chk = entity; chk != null && chk != systemUser;  chk = chk.Generalization)
			{
				if(chk.ValidationRules.Any(r => r.RuleInfo is RequiredRuleInfo || r.RuleInfo is UniqueRuleInfo))
					return Result.Failure(VALIDATION_RULES_NOT_ALLOWED_MESSAGE);
			}

			return Result.Success();
		}

		/// <summary>
		/// Returns the maximum length of Demo User names.
		/// </summary>
		/// <param name="context">The <see cref="IHasContext"/> object providing the current context.</param>
		public static int GetMaxUserNameLength(IHasContext context)
		{
			// The cast throws InvalidCastException if the name attribute's type is not
			// StringAttributeType.
			return ((StringAttributeType) context.GetProject().Resolve<IAttr>(SystemModule.UserNameId).Type).Length;
		}
        
		#endregion
	}
}
