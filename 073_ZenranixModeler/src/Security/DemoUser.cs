/*
 * Models a demo user of project security: a user name, a password, an entity and a list of user
 * roles, each kept in an undo-aware field. Check validates a demo user against the project: the
 * admin name, the maximum name length taken from the System.User name attribute, the chosen entity
 * and the presence of at least one user role. CheckEntity and GetMaxUserNameLength are static and
 * take the project or context as input instead of a DemoUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [SelectableElement]
    [ModelClass("Security", "DemoUserImpl", SdkName = "Security$DemoUser")]
    public sealed class DemoUser : DocumentObject<IProjectSecurity>, IDemoUserInternal
    {
        public const string DEFAULT_USER_NAME = "";

        public const string DEFAULT_PASSWORD = "";

        internal static readonly LocalizableString ENTITY_MUST_BE_SYSTEM_USER_SPECIALIZATION_MESSAGE = "The entity should be System.User or a specialization.";

        internal static readonly LocalizableString VALIDATION_RULES_NOT_ALLOWED_MESSAGE = "The entity and its generalizations cannot contain Required or Unique validation rules.";

        private readonly UndoAware<string> _userName;

        private readonly UndoAware<string> _password;

        private readonly UndoAware<EntityIdentifier> _entityId;

        private readonly UndoAwareList<UserRoleIdentifier> userRoleIds;

        [UINameProperty]
        public string UIName => UserName;

        public void Check(IProblems problems)
        {
            // Compared with == on strings, so the match is exact and case-sensitive. This check
            // and the ones after it each add their own error, so one demo user can report several.
            if (UserName == Container.AdminUserName)
            {
                problems.AddError(ProblemDescriptions.CE0059__IT_NOT_ALLOWED_TO_USE_ADMINISTRATOR_USER_NAME_AS_DEMO_USER_NAME(Container.AdminUserName)).At(this);
            }
            // The limit is the Length of the string type of the System.User name attribute, read
            // fresh on each check.
            var maxUserNameLength = GetMaxUserNameLength(this);
            if (UserName.Length > maxUserNameLength)
            {
                problems.AddError(ProblemDescriptions.CE0060__DEMO_USER_NAME_CANNOT_BE_LONGER_THAN_CHARACTERS(maxUserNameLength.ToString())).At(this);
            }
            if (EntityId == null)
            {
                problems.AddError(ProblemDescriptions.CE0061__NO_ENTITY_SELECTED).At(this);
            }
            else
            {
                // Only reached when an entity is set; a failed Result from CheckEntity becomes an
                // error placed at this demo user.
                problems.AddErrorIfFailed(CheckEntity(GetProject(), EntityId.Resolve(Container))).At(this);
            }
            if (userRoleIds.Count == 0)
            {
                problems.AddError(ProblemDescriptions.CE0062__NO_USER_ROLES_SELECTED).At(this);
            }
        }

        /// <summary>
        /// Accepts System.User itself, rejects entities that do not specialize it, then walks the
        /// generalization chain. Example: for A specializing B specializing System.User, A and B
        /// are checked for Required or Unique rules. The walk stops on reaching System.User without
        /// checking it, or on a null generalization.
        /// </summary>
        internal static Result CheckEntity(Zenranix.Modeler.Core.IProject project, IEntity entity)
        {
            IEntity entity2 = project.Resolve<IEntity>(SystemModule.UserId);
            if (entity == entity2)
            {
                return Result.Success();
            }
            if (!entity.IsSpecializationOf(entity2))
            {
                return Result.Failure(ENTITY_MUST_BE_SYSTEM_USER_SPECIALIZATION_MESSAGE);
            }
            for (IEntity entity3 = entity; entity3 != null && entity3 != entity2; entity3 = entity3.Generalization)
            {
                if (entity3.ValidationRules.Any((ValidationRule r) => r.RuleInfo is RequiredRuleInfo || r.RuleInfo is UniqueRuleInfo))
                {
                    return Result.Failure(VALIDATION_RULES_NOT_ALLOWED_MESSAGE);
                }
            }
            return Result.Success();
        }

        public static int GetMaxUserNameLength(IHasContext context)
        {
            return ((StringAttributeType)context.GetProject().Resolve<IAttr>(SystemModule.UserNameId).Type).Length;
        }

        public DemoUser(IProjectSecurity container)
            : base(container)
        {
            _userName = new UndoAware<string>(this, DEFAULT_USER_NAME, purelyVisual: false);
            _password = new UndoAware<string>(this, DEFAULT_PASSWORD, purelyVisual: false);
            // The entity starts unset, which Check reports as an error until one is chosen.
            _entityId = new UndoAware<EntityIdentifier>(this, null, purelyVisual: false);
            userRoleIds = new UndoAwareList<UserRoleIdentifier>(this);
        }

        [ModelProperty("UserName", RetentionType.Save, SdkName = "userName")]
        public string UserName
        {
            get
            {
                return _userName.Value;
            }
            set
            {
                _userName.Value = value;
            }
        }

        [NoTextSearch]
        [ModelProperty("Password", RetentionType.Save, SdkName = "password")]
        public string Password
        {
            get
            {
                return _password.Value;
            }
            set
            {
                _password.Value = value;
            }
        }

        [ModelProperty("Entity", RetentionType.Save, SdkName = "entity", Optional = true)]
        public EntityIdentifier EntityId
        {
            get
            {
                return _entityId.Value;
            }
            set
            {
                _entityId.Value = value;
            }
        }

        [ModelProperty("UserRoles", RetentionType.Save, SdkName = "userRoles")]
        public IList<UserRoleIdentifier> UserRoleIds => userRoleIds;

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the entity reference and then one usage per user role, each labeled with the
            // property's display name.
            addUsage.Invoke(this, EntityId, "Entity");
            foreach (UserRoleIdentifier userRoleId in UserRoleIds)
            {
                addUsage.Invoke(this, userRoleId, "User roles");
            }
        }

        public override string GetHelpPageName()
        {
            return "demo-users";
        }
    }
}
