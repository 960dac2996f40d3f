/*
 * Holds a project's security settings as one model document: the security level, the administrator
 * account, user roles, demo users, guest access, password policy, file and image access rules and
 * strict mode. Every scalar setting lives in an UndoAware wrapper and each collection in an
 * UndoAwareList, all created in the constructor with this document as owner, so property setters
 * only read and write Value. Check validates the settings into IProblems and then raises
 * CheckSecurityLevelChanged; IsComplete asks the module security plugins whether any shown module
 * is still unconfigured; ApplyAccessRules copies the file and image rules into the system module's
 * domain model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.BusinessEvents;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Type = System.Type;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Deployment.Web;
using UserRoleIdentifier=Zenranix.Modeler.Security.UserRoleIdentifier;
using ModuleRoleIdentifier=Zenranix.Modeler.Security.ModuleRoleIdentifier;
using Zenranix.Modeler.Security;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

[assembly: ModelXmlMerger(
	new[] {"Security"},
	new[] {"ProjectSecurity"},
	typeof(SectionMerger<Zenranix.Modeler.Projects.Security.ProjectSecurity>)
)]

namespace Zenranix.Modeler.Projects.Security
{
    // The assembly-level ModelXmlMerger above registers SectionMerger for this type under the same
    // Security and ProjectSecurity names used here.
    [ModelClass("Security", "ProjectSecurity", SdkName = "Security$ProjectSecurity")]
    public sealed class ProjectSecurity : ProjectDocument, IProjectSecurityInternal, IHasUsages, ICheckable
    {
        /// <summary>
        /// Because the default level is CheckNothing, a new project skips the administrator checks
        /// in Check and IsComplete returns true at once.
        /// </summary>
        public const SecurityLevel DEFAULT_SECURITY_LEVEL = SecurityLevel.CheckNothing;
        public const bool DEFAULT_CHECK_SECURITY = true;
        public const bool DEFAULT_STRICT_PAGE_URL_CHECK = true;
        public const string DEFAULT_ADMIN_USER_NAME = "MxAdmin";
        public const string DEFAULT_ADMIN_PASSWORD = "";
        public const string DEFAULT_ADMIN_USER_ROLE_NAME = "";
        public const bool DEFAULT_ENABLE_DEMO_USERS = false;
        public const bool DEFAULT_ENABLE_GUEST_ACCESS = false;
        public const string DEFAULT_GUEST_USER_ROLE_NAME = "";
        public const bool DEFAULT_STRICT_MODE = false;

        /// <summary>
        /// Each wrapper is created once in the constructor and never replaced; the public
        /// properties just forward to its Value.
        /// </summary>
        private readonly UndoAware<SecurityLevel> _securityLevel;
        private readonly UndoAware<bool> _checkSecurity;
        private readonly UndoAware<bool> _strictPageUrlCheck;
        private readonly UndoAwareList<UserRole> userRoles;

        /// <summary>
        /// Raised at the end of each Check with the current level, whether or not the level changed
        /// since the last call.
        /// </summary>
        public event Action<SecurityLevel> CheckSecurityLevelChanged;

        /// <summary>
        /// Only RaisePasswordPolicyChanged fires this; assigning PasswordPolicySettings does not.
        /// </summary>
        public event Action<PasswordPolicySettings> PasswordPolicyChanged;

        /// <summary>
        /// Tells the listeners that a password policy setting was changed (the password policy tab raises it).
        /// </summary>
        public void RaisePasswordPolicyChanged(PasswordPolicySettings policySettings)
        {
            PasswordPolicyChanged?.Invoke(policySettings);
        }

        private readonly UndoAware<string> _adminUserName;
        private readonly UndoAware<string> _adminPassword;
        private readonly UndoAware<string> _adminUserRoleName;

        private readonly UndoAware<bool> _enableDemoUsers;
        private readonly UndoAwareList<DemoUser> demoUsers;

        private readonly UndoAware<bool> _enableGuestAccess;
        private readonly UndoAware<string> _guestUserRoleName;

        private readonly UndoAware<PasswordPolicySettings> _passwordPolicySettings;
        private readonly UndoAware<FileDocumentAccessRuleContainer> _fileDocumentAccess;
        private readonly UndoAware<ImageAccessRuleContainer> _imageAccess;
        private readonly UndoAware<bool> _strictMode;

        IAccessRuleContainer IProjectSecurity.FileDocumentAccess => FileDocumentAccess;
        IAccessRuleContainer IProjectSecurity.ImageAccess => ImageAccess;

        /// <summary>
        /// UserRoles and UserRolesInternal both hand out the underlying list itself under different
        /// interface types, not a copy.
        /// </summary>
        public IEnumerable<IUserRole> UserRoles
        {
            get { return userRoles; }
        }

        internal IEnumerable<IUserRoleInternal> UserRolesInternal
        {
            get { return userRoles; }
        }

        /// <summary>
        /// Example: EnableDemoUsers true with SecurityLevel CheckNothing gives false; the same flag
        /// with any other level gives true.
        /// </summary>
        internal bool GetEnableDemoUsersRuntime()
        {
            return EnableDemoUsers && SecurityLevel != SecurityLevel.CheckNothing;
        }

        public IEnumerable<IDemoUser> DemoUsers
        {
            get { return DemoUsersStorage; }
        }

        IEnumerable<IDemoUserInternal> IProjectSecurityInternal.DemoUsersInternal
        { 
            get { return DemoUsersStorage; }
        }
        
        /// <summary>
        /// Adds straight to the undo-aware list, without the named UndoManager.Do step that
        /// AddUserRole uses.
        /// </summary>
        void IProjectSecurityInternal.Add(DemoUser demoUser)
        {
            DemoUsersStorage.Add(demoUser);
        }
        void IProjectSecurityInternal.Remove(IDemoUserInternal demoUser)
        {
            // Removes every entry equal by == to the given user, so a list holding it twice loses
            // both.
            ListUtil.RemoveAll(DemoUsersStorage, u => u == demoUser);
        }
        
        /// <summary>
        /// The password policy and the two access rule containers are created with this document
        /// passed in, and each default value matches the constants above.
        /// </summary>
        public ProjectSecurity(IProject container)
            : base(container)
        {
            _securityLevel = new UndoAware<SecurityLevel>(this, DEFAULT_SECURITY_LEVEL);
            _checkSecurity = new UndoAware<bool>(this, DEFAULT_CHECK_SECURITY);
            _strictPageUrlCheck = new UndoAware<bool>(this, DEFAULT_STRICT_PAGE_URL_CHECK);
            userRoles = new UndoAwareList<UserRole>(this);
            _adminUserName = new UndoAware<string>(this, DEFAULT_ADMIN_USER_NAME);
            _adminPassword = new UndoAware<string>(this, DEFAULT_ADMIN_PASSWORD);
            _adminUserRoleName = new UndoAware<string>(this, DEFAULT_ADMIN_USER_ROLE_NAME);
            _enableDemoUsers = new UndoAware<bool>(this, DEFAULT_ENABLE_DEMO_USERS);
            demoUsers = new UndoAwareList<DemoUser>(this);
            _enableGuestAccess = new UndoAware<bool>(this, DEFAULT_ENABLE_GUEST_ACCESS);
            _guestUserRoleName = new UndoAware<string>(this, DEFAULT_GUEST_USER_ROLE_NAME);
            _passwordPolicySettings = new UndoAware<PasswordPolicySettings>(this, new PasswordPolicySettings(this));
            _fileDocumentAccess = new UndoAware<FileDocumentAccessRuleContainer>(this, new FileDocumentAccessRuleContainer(this));
            _imageAccess = new UndoAware<ImageAccessRuleContainer>(this, new ImageAccessRuleContainer(this));
            _strictMode = new UndoAware<bool>(this, DEFAULT_STRICT_MODE);
        }

        /// <summary>
        /// Resolved once per instance when the object is built; only Check uses it, to test strict
        /// mode against the project's client.
        /// </summary>
        private readonly IModernWebClientSettingProvider modernWebClientSettingProvider = DIContainer.ServiceLocator.ObsoleteResolve<IModernWebClientSettingProvider>();

        [ModelProperty("SecurityLevel", RetentionType.Actual, SdkName = "securityLevel")]
        public SecurityLevel SecurityLevel
        {
            get { return _securityLevel.Value; }
            set { _securityLevel.Value = value; }
        }

        [ModelProperty("CheckSecurity", RetentionType.Route, SdkName = "checkSecurity")]
        public bool CheckSecurity
        {
            get { return _checkSecurity.Value; }
            set { _checkSecurity.Value = value; }
        }

        [ModelProperty("StrictPageUrlCheck", RetentionType.Route, SdkName = "strictPageUrlCheck")]
        public bool StrictPageUrlCheck
        {
            get { return _strictPageUrlCheck.Value; }
            set { _strictPageUrlCheck.Value = value; }
        }

        /// <summary>
        /// Has no access modifier, so it is private in C#, though the model attribute marks it
        /// public; the same list is exposed publicly as UserRoles.
        /// </summary>
        [ModelProperty("UserRoles", RetentionType.Actual, SdkName = "userRoles", IsPublic = true)]
        IList<UserRole> UserRolesStorage
        {
            get { return userRoles; }
        }

        /// <summary>
        /// Name rules for AdminUserName; this configuration accepts reserved words, and Check
        /// validates the administrator name against it.
        /// </summary>
        public static NameConfig AdminNameConfig { get; } =  NameConfig.AllowReservedWordsConfig;
        
        [ModelProperty("AdminUserName", RetentionType.Actual, SdkName = "adminUserName")]
        public string AdminUserName
        {
            get { return _adminUserName.Value; }
            set { _adminUserName.Value = value; }
        }

        [NoTextSearch]
        [ModelProperty("AdminPassword", RetentionType.Route, SdkName = "adminPassword")]
        public string AdminPassword
        {
            get { return _adminPassword.Value; }
            set { _adminPassword.Value = value; }
        }

        [ModelProperty("AdminUserRole", RetentionType.Actual, SdkName = "adminUserRoleName")]
        public string AdminUserRoleName
        {
            get { return _adminUserRoleName.Value; }
            set { _adminUserRoleName.Value = value; }
        }

        [ModelProperty("EnableDemoUsers", RetentionType.DesignTime, SdkName = "enableDemoUsers")]
        public bool EnableDemoUsers
        {
            get { return _enableDemoUsers.Value; }
            set { _enableDemoUsers.Value = value; }
        }

        /// <summary>
        /// Uses the same property name as EnableDemoUsers but is derived and has no setter. It is
        /// true only when demo users are enabled and the level is not CheckNothing. The storage
        /// tells only Conversion, DesignTime, Runtime and Deploy apart: the stored value is
        /// DesignTime (saved and loaded, not deployed) and this one Runtime (deployed only).
        /// </summary>
        [ModelProperty("EnableDemoUsers", RetentionType.Runtime, SdkName = "enableDemoUsersRuntime")]
        bool EnableDemoUsersRuntime => GetEnableDemoUsersRuntime();

        [ModelProperty("DemoUsers", RetentionType.Actual, SdkName = "demoUsers")]
        IList<DemoUser> DemoUsersStorage { get { return demoUsers; } }

        
        [ModelProperty("EnableGuestAccess", RetentionType.Actual, SdkName = "enableGuestAccess")]
        public bool EnableGuestAccess
        {
            get { return _enableGuestAccess.Value; }
            set { _enableGuestAccess.Value = value; }
        }

        [ModelProperty("GuestUserRole", RetentionType.Actual, SdkName = "guestUserRoleName")]
        public string GuestUserRoleName
        {
            get { return _guestUserRoleName.Value; }
            set { _guestUserRoleName.Value = value; }
        }

        [ModelProperty("PasswordPolicySettings", RetentionType.Actual, SdkName = "passwordPolicySettings")]
        public PasswordPolicySettings PasswordPolicySettings
        {
            get { return _passwordPolicySettings.Value; }
            // Rejects null, stores the new object through the undo wrapper and then sets its
            // Container to this document; FileDocumentAccess and ImageAccess follow the same
            // steps.
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");
                _passwordPolicySettings.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("FileDocumentAccess", RetentionType.Route, SdkName = "fileDocumentAccess")]
        public FileDocumentAccessRuleContainer FileDocumentAccess
        {
            get { return _fileDocumentAccess.Value; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");
                _fileDocumentAccess.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("ImageAccess", RetentionType.Route, SdkName = "imageAccess")]
        public ImageAccessRuleContainer ImageAccess
        {
            get { return _imageAccess.Value; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");
                _imageAccess.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("StrictMode", RetentionType.Actual, SdkName = "strictMode")]
        public bool StrictMode
        {
            get { return _strictMode.Value; }
            set { _strictMode.Value = value; }
        }

        /// <summary>
        /// Only the administrator, password, URL-check and strict-mode tests depend on the level;
        /// duplicate role names, each role's own check, duplicate demo users and the guest role are
        /// tested at every level.
        /// </summary>
        public void Check(IProblems problems)
        {
            if (SecurityLevel != SecurityLevel.CheckNothing)
            {     
                // AddErrorIfFailed reports only a failed name result, placed at the Administrator
                // user name property.
                var result = NameUtil.IsValidName(AdminNameConfig, AdminUserName);
                problems.AddErrorIfFailed(result).AtProperty(this, "Administrator user name");

                if (AdminPassword == "")
                    problems.AddError(ProblemDescriptions.CE0129__ADMINISTRATOR_PASSWORD_HAS_NOT_BEEN_SET).At(this);
                if (AdminUserRoleName == "")
                    problems.AddError(ProblemDescriptions.CE0130__NO_ADMINISTRATOR_USER_ROLE_SELECTED).At(this);

                if (!StrictPageUrlCheck)
                    problems.AddWarning(ProblemDescriptions.CW0134__STRICT_PAGE_URL_CHECKING_DISABLED).At(this);

                // Strict mode is an error unless the provider reports the modern client enabled
                // for this project.
                if (StrictMode && !modernWebClientSettingProvider.IsModernClientEnabled(GetProject()))
                    problems.AddError(ProblemDescriptions.CE6965__STRICT_MODE_ONLY_SUPPORTED_FOR_REACT_CLIENT).At(this, "Strict mode");
            }

            // Names that differ only in case, such as Admin and admin, count as duplicates.
            foreach (string role in GetUserRoleNames().Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase))
                problems.AddError(ProblemDescriptions.CE0131__DUPLICATE_USER_ROLE_NAME(role)).At(this);

            foreach (UserRole userRole in userRoles)
            {
                userRole.Check(problems);
            }

            // Groups demo users by user name with case ignored; each repeated name gives one error
            // placed at the entries in its group.
            foreach (var u in DemoUsers.DuplicatesAsDictionary(u => u.UserName, StringComparer.InvariantCultureIgnoreCase))
                problems.AddError(ProblemDescriptions.CE0132__DUPLICATE_DEMO_USER_NAME(u.Key)).AtMany(u.Value);

            // Guest access without a chosen role is an error even when the level is CheckNothing.
            if (this.EnableGuestAccess)
                if (this.GuestUserRoleName == "")
                    problems.AddError(ProblemDescriptions.CE0133__NO_USER_ROLE_FOR_ANONYMOUS_USERS_SELECTED_EVEN_THOUGH_FEATURE_ANONYMOUS_USERS_ENABLED).At(this);

            // Fired only after all problems of this pass have been added.
            CheckSecurityLevelChanged?.Invoke(SecurityLevel);
        }

        /// <summary>
        /// Keeps list order and any duplicates, which Check relies on to find repeated names.
        /// </summary>
        public IList<string> GetUserRoleNames()
        {
            return userRoles.Select(r => r.Name).ToList();
        }

        IList<IUserRole> IProjectSecurity.UserRolesByName(string userRoleName)
        {
            // Compares names exactly with Equals, so unlike the duplicate test in Check, admin
            // does not match Admin; several roles can match, hence a list.
            return UserRoles.Where(role => role.Name.Equals(userRoleName)).ToList();
        }

        internal void AddUserRole(UserRole role)
        {
            // The list insert and the Container assignment run inside one named UndoManager.Do
            // step.
            UndoManager.Do(this, "add user role", () =>
            {
                userRoles.Add(role);
                role.Container = this;
            });
        }

        internal void DeleteUserRole(IUserRoleInternal role)
        {
            // The undo step is recorded against the deleted role, and its label is the localized
            // delete text with the role's type and name.
            UndoManager.Do(role, Localizations.I18n("delete {0}", Description.TypeAndName(role)), () =>
            {
                userRoles.Remove((UserRole)role);

                // remove userrole from manageable roles of other roles
                foreach (var r in userRoles)
                {
                    // Example: if B may manage A and C and C is deleted, B is left managing only
                    // A; roles that never listed C are reset to the same identifiers.
                    var manageableRoleIds = r.ManageableRoleIds.Where(userRoleId => role.Identifier != userRoleId).ToList();
                    r.SetManageableRoleNames(manageableRoleIds);
                }
            });
        }
        /// <summary>
        /// Reports no usages; the callback is never called.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
        }

        /// <summary>
        /// With security Off the app is always complete; otherwise a security plugin that is shown
        /// for an add-on or user module but not configured there makes it incomplete.
        /// </summary>
        public bool IsComplete()
        {
            if (SecurityLevel == SecurityLevel.CheckNothing)
            {
                return true;
            }
            // The usage collection is computed once here and shared by every plugin and module
            // test below.
            var idsThatNeedModuleRoles = GetProject().CollectUsages().IdsThatNeedModuleRoles;
            // False as soon as any plugin is shown for any app-store or user module at this level
            // without being configured for it.
            return !ModuleSecurityPluginRegistry.Instance.Plugins.Any(p => GetProject().GetModules(ModuleCategory.AppStoreAndUser)
                .Any(m => p.Show(m, SecurityLevel) && !p.IsConfigured(m, idsThatNeedModuleRoles)));
        }

        public void ApplyAccessRules()
        {
            var project = GetProject();
            // System projects are left alone; otherwise both rule sets are applied in one JustDo
            // on the system module's domain model.
            if (project.IsSystemProject)
                return;

            UndoManager.JustDo(project.GetSystemModule().DomainModel, () =>
            {
                FileDocumentAccess.ApplyToSystemModule();
                ImageAccess.ApplyToSystemModule();
            });
        }

        public IList<UserRoleIdentifier> ComputeAllowedUserRoles(IEnumerable<ModuleRoleIdentifier> moduleRoleIds)
        {
            // Example: a user role holding module roles M1 and M2 is returned for input M2;
            // results keep the order of UserRoles.
            return UserRoles.Where(userRole =>
                userRole.ModuleRoleIds.Any(roleId => moduleRoleIds.Contains(roleId))
            ).Select(userRole => userRole.Identifier).ToList();
        }

        /// <summary>
        /// True when a constant with that qualified name resolves from this document; its value is
        /// not read.
        /// </summary>
        public bool IsSsoEnabled => IdentifierUtil.Resolve<IConstant>(NamedDocumentIdentifier<ConstantIdentifier, IConstant>.FromString("AppCloudServices.OpenIdEnabled"), this) != null;

        public override string GetHelpPageName()
        {
            return "project-security";
        }
    }
}
