/*
 * Holds a project's security settings as an undoable model document: security level, administrator
 * account, user roles, demo users, guest access, password policy and the file and image access
 * rules. Each scalar setting is kept in an UndoAware wrapper, and each collection in an
 * UndoAwareList, all created in the constructor with their defaults, so every setter goes through
 * undo tracking. The ModelProperty attributes mark each member for storage, runtime or both. Check
 * reports validation problems, IsComplete asks module security plugins whether the modules they
 * show are configured, and ApplyAccessRules pushes the file and image rules into the system
 * module's domain model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Import.ModelFormatConverter.ProjectToMpk6;
using Zenranix.Modeler.Import.ModelFormatConverter.ProjectToMpk6.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.MergeLib;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Programs;
using Zenranix.Modeler.Reflection;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.ModelSDK;
using Zenranix.ModelSDK.Structures;
using Zenranix.ModelSDK.Projects;
using Zenranix.ModelSDK.Projects.Security;
using PublicSecurity = Zenranix.ModelSDK.Security;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects.Security {
	[ModelClass("Security", "ProjectSecurity", SdkName = "Security$ProjectSecurity")]
	public sealed class ProjectSecurity : ProjectDocument, IProjectSecurityInternal {
		/// <summary>
		/// These defaults seed the wrappers in the constructor.
		/// </summary>
		public const SecurityLevel DEFAULT_SECURITY_LEVEL = SecurityLevel.CheckNothing;
		public const bool DEFAULT_CHECK_SECURITY = true;
		public const String DEFAULT_ADMIN_USER_NAME = "MxAdmin";
		public const String DEFAULT_ADMIN_PASSWORD = "";
		public const String DEFAULT_ADMIN_USER_ROLE_NAME = "";
		public const Boolean DEFAULT_ENABLE_DEMO_USERS = false;
		public const Boolean DEFAULT_ENABLE_GUEST_ACCESS = false;
		public const String DEFAULT_GUEST_USER_ROLE_NAME = "";

		/// <summary>
		/// Check validates the administrator user name against this config, which allows reserved
		/// words.
		/// </summary>
		public static NameConfig AdminNameConfig { get; } = NameConfig.AllowReservedWordsConfig;

		private readonly UndoAware<SecurityLevel> _securityLevel;
		private readonly UndoAware<Boolean> _checkSecurity;
		private readonly UndoAwareList<UserRole> userRoles;
		private readonly UndoAware<String> _adminUserName;
		private readonly UndoAware<String> _adminPassword;
		private readonly UndoAware<String> _adminUserRoleName;
		private readonly UndoAware<Boolean> _enableDemoUsers;
		private readonly UndoAwareList<DemoUser> demoUsers;
		private readonly UndoAware<Boolean> _enableGuestAccess;
		private readonly UndoAware<String> _guestUserRoleName;
		private readonly UndoAware<PasswordPolicySettings> _passwordPolicySettings;

		private readonly UndoAware<FileDocumentAccessRuleContainer> _fileDocumentAccess;
		private readonly UndoAware<ImageAccessRuleContainer> _imageAccess;
		

		/// <summary>
		/// The event fires only through RaisePasswordPolicyChanged; assigning
		/// PasswordPolicySettings does not raise it.
		/// </summary>
		public event Action<PasswordPolicySettings> PasswordPolicyChanged;
		public ProjectSecurity(IProject container) : base(container) {
            
			_securityLevel = new UndoAware<SecurityLevel>(this, DEFAULT_SECURITY_LEVEL);
			_checkSecurity = new UndoAware<Boolean>(this, DEFAULT_CHECK_SECURITY);
			userRoles = new UndoAwareList<UserRole>(this);
			_adminUserName = new UndoAware<String>(this, DEFAULT_ADMIN_USER_NAME);
			_adminPassword = new UndoAware<String>(this, DEFAULT_ADMIN_PASSWORD);
			_adminUserRoleName = new UndoAware<string>(this, DEFAULT_ADMIN_USER_ROLE_NAME);
			_enableDemoUsers = new UndoAware<Boolean>(this, DEFAULT_ENABLE_DEMO_USERS);
			demoUsers = new UndoAwareList<DemoUser>(this);
			_enableGuestAccess = new UndoAware<Boolean>(this, DEFAULT_ENABLE_GUEST_ACCESS);
			_guestUserRoleName = new UndoAware<String>(this, DEFAULT_GUEST_USER_ROLE_NAME);
			// Each nested settings object is built with this document as its container, so it is
			// linked to its owner from the start; the setters redo that link whenever the object
			// is replaced.
			_passwordPolicySettings = new UndoAware<PasswordPolicySettings>(this, new PasswordPolicySettings(this));
			_fileDocumentAccess = new UndoAware<FileDocumentAccessRuleContainer>(this, new FileDocumentAccessRuleContainer(this));
			_imageAccess = new UndoAware<ImageAccessRuleContainer>(this, new ImageAccessRuleContainer(this));
		}

		[ModelProperty("SecurityLevel", RetentionType.Both, SdkName = "securityLevel")]
		public SecurityLevel SecurityLevel {
			get { return _securityLevel.Value; }
			set { _securityLevel.Value = value; }
		}

		[ModelProperty("CheckSecurity", RetentionType.Storage, SdkName = "checkSecurity")]
		public Boolean CheckSecurity {
			get { return _checkSecurity.Value; }
			set { _checkSecurity.Value = value; }
		}

		/// <summary>
		/// UserRolesStorage, UserRoles and UserRolesInternal are three typed views over the same
		/// list, so a change made through any of them shows in all of them.
		/// </summary>
		[ModelProperty("UserRoles", RetentionType.Both, SdkName = "userRoles", IsPublic = true)]
		private IList<UserRole> UserRolesStorage {
			get { return userRoles; }
		}

		public IEnumerable<IUserRole> UserRoles {
			get { return userRoles; }
		}

		internal IEnumerable<IUserRoleInternal> UserRolesInternal {
			get { return userRoles; }
		}

		[ModelProperty("AdminUserName", RetentionType.Both, SdkName = "adminUserName")]
		public String AdminUserName {
			get { return _adminUserName.Value; }
			set { _adminUserName.Value = value; }
		}

		[ModelProperty("AdminPassword", RetentionType.Storage, SdkName = "adminPassword")]
		public String AdminPassword {
			get { return _adminPassword.Value; }
			set { _adminPassword.Value = value; }
		}

		[ModelProperty("AdminUserRole", RetentionType.Both, SdkName = "adminUserRoleName")]
		public String AdminUserRoleName {
			get { return _adminUserRoleName.Value; }
			set { _adminUserRoleName.Value = value; }
		}

		[ModelProperty("EnableDemoUsers", RetentionType.Storage, SdkName = "enableDemoUsers")]
		public Boolean EnableDemoUsers {
			get { return _enableDemoUsers.Value; }
			set { _enableDemoUsers.Value = value; }
		}

		/// <summary>
		/// This is a runtime-only property stored under the same model name as the storage
		/// property, so the runtime receives the effective value instead of the raw flag.
		/// </summary>
		[ModelProperty("EnableDemoUsers", RetentionType.Runtime, SdkName = "enableDemoUsersRuntime")]
		private Boolean EnableDemoUsersRuntime {
			get { return GetEnableDemoUsersRuntime(); }
		}

		/// <summary>
		/// The effective flag needs both conditions: with EnableDemoUsers true and SecurityLevel at
		/// CheckNothing, the result is false.
		/// </summary>
		internal Boolean GetEnableDemoUsersRuntime() {
			Boolean enableDemoUsers = EnableDemoUsers && SecurityLevel != SecurityLevel.CheckNothing;
			return enableDemoUsers;
		}


		public IEnumerable<IDemoUser> DemoUsers {
			get { return DemoUsersStorage; }
		}

		IEnumerable<IDemoUserInternal> IProjectSecurityInternal.DemoUsersInternal {
			get { return DemoUsersStorage; }
		}

		void IProjectSecurityInternal.Add(DemoUser demoUser) {
			DemoUsersStorage.Add(demoUser);
		}

		void IProjectSecurityInternal.Remove(IDemoUserInternal demoUser) {
			// Removes every entry that is the same reference as demoUser.
			ListUtil.RemoveAll(DemoUsersStorage, u => u == demoUser);
		}

		[ModelProperty("DemoUsers", RetentionType.Both, SdkName = "demoUsers")]
		private IList<DemoUser> DemoUsersStorage {
			get { return demoUsers; }
		}

		[ModelProperty("EnableGuestAccess", RetentionType.Both, SdkName = "enableGuestAccess")]
		public Boolean EnableGuestAccess {
			get { return _enableGuestAccess.Value; }
			set { _enableGuestAccess.Value = value; }
		}

		[ModelProperty("GuestUserRole", RetentionType.Both, SdkName = "guestUserRoleName")]
		public String GuestUserRoleName {
			get { return _guestUserRoleName.Value; }
			set { _guestUserRoleName.Value = value; }
		}

		[ModelProperty("PasswordPolicySettings", RetentionType.Both, SdkName = "passwordPolicySettings")]
		public PasswordPolicySettings PasswordPolicySettings {
			get { return _passwordPolicySettings.Value; }
			// Null is rejected before anything is stored, and Container is set after the
			// assignment so the new object points back to this document.
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_passwordPolicySettings.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("FileDocumentAccess", RetentionType.Storage, SdkName = "fileDocumentAccess")]
		public FileDocumentAccessRuleContainer FileDocumentAccess {
			get { return _fileDocumentAccess.Value; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_fileDocumentAccess.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("ImageAccess", RetentionType.Storage, SdkName = "imageAccess")]
		public ImageAccessRuleContainer ImageAccess {
			get { return _imageAccess.Value; }
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_imageAccess.Value = value;
				value.Container = this;
			}
		}

		IAccessRuleContainer IProjectSecurity.FileDocumentAccess => FileDocumentAccess;
		IAccessRuleContainer IProjectSecurity.ImageAccess => ImageAccess;

		/// <summary>
		/// True whenever a constant with this qualified name resolves in the project; the
		/// constant's own value is never read.
		/// </summary>
		public bool IsSsoEnabled => ((IdentifierUtil.Resolve<IConstant>(NamedDocumentIdentifier<ConstantIdentifier,  IConstant>.FromString("AppCloudServices.OpenIdEnabled"), this)) != null);

		public override string GetHelpPageName() {
			return "project-security";
		}

		/// <summary>
		/// The administrator checks run only when the security level is not CheckNothing, while the
		/// role, demo-user and guest checks run at every level.
		/// </summary>
		public void Check(IProblems problems) {
			if (SecurityLevel != SecurityLevel.CheckNothing) {
				Result nameCheckResult = NameUtil.IsValidName(AdminNameConfig, AdminUserName);
				problems.AddErrorIfFailed(nameCheckResult)
					.AtProperty(this, "Administrator user name");

				if (AdminPassword == "") {
					problems.AddError(
						ProblemDescriptions.CE0129__ADMINISTRATOR_PASSWORD_HAS_NOT_BEEN_SET)
						.At(this);
				}
				if (AdminUserRoleName == "") {
					problems.AddError(
						ProblemDescriptions.CE0130__NO_ADMINISTRATOR_USER_ROLE_SELECTED)
						.At(this);
				}
			}

			// Names are compared case-insensitively with the invariant culture, so roles named
			// "User" and "USER" count as duplicates.
			foreach (string duplicateUserRoleName in GetUserRoleNames().Duplicates(s => s, StringComparer.InvariantCultureIgnoreCase)) {
				problems.AddError(
					ProblemDescriptions.CE0131__DUPLICATE_USER_ROLE_NAME(duplicateUserRoleName))
					.At(this);
			}

			foreach (UserRole userRole in userRoles) {
				userRole.Check(problems);
			}

			// Each duplicate demo-user name yields one error attached to all users that share it.
			foreach (KeyValuePair<String, IEnumerable<IDemoUser>> duplicateDemoUser in DemoUsers.DuplicatesAsDictionary(u => u.UserName, StringComparer.InvariantCultureIgnoreCase)) {
				problems.AddError(
					ProblemDescriptions.CE0132__DUPLICATE_DEMO_USER_NAME(duplicateDemoUser.Key))
					.AtMany(duplicateDemoUser.Value);
			}

			// The guest-role check depends only on EnableGuestAccess and does not look at the
			// security level.
			if (EnableGuestAccess && GuestUserRoleName == "") {
				problems.AddError(ProblemDescriptions.CE0133__NO_USER_ROLE_FOR_ANONYMOUS_USERS_SELECTED_EVEN_THOUGH_FEATURE_ANONYMOUS_USERS_ENABLED)
					.At(this);
			}

		}

		public void RaisePasswordPolicyChanged(PasswordPolicySettings policySettings) {
			PasswordPolicyChanged?.Invoke(policySettings);
		}

		public IList<string> GetUserRoleNames() {
			return userRoles.Select(r => r.Name).ToList();
		}

		/// <summary>
		/// The match uses plain Equals and is case-sensitive, unlike the duplicate check in Check,
		/// so "user" does not find "User"; the result can hold several roles when names repeat.
		/// </summary>
		IList<IUserRole> IProjectSecurity.UserRolesByName(String userRoleName) {
			return this.UserRoles.Where(role => role.Name.Equals(userRoleName)).ToList();
		}

		internal void AddUserRole(UserRole role) {
			// Adding the role and setting its Container happen inside one undo step, so a single
			// undo reverts both.
			UndoManager.Do(this, "add user role", () => {
				userRoles.Add(role);
				role.Container = this;
			});
		}

		internal void DeleteUserRole(IUserRoleInternal role) {
			// The cast requires the role to be a UserRole, and the undo step is labelled with the
			// role's type and name.
			UndoManager.Do(role, "delete " + Description.TypeAndName(role), () => {
				userRoles.Remove((UserRole)role);

				// After the removal, every remaining role's manageable-role list is rebuilt
				// without the deleted role's identifier, so no role keeps pointing at it; this
				// happens inside the same undo step.
				foreach (UserRole r in userRoles) {
					List<UserRoleIdentifier> whereResult = r.DbManageableRoleIds.Where(userRoleId => role.Identifier != userRoleId).ToList();
					r.SetManageableRoleNames(whereResult);
				}
			});
		}

		void IHasUsages.CollectUsages(UsagesInfo usages) {
		}

		/// <summary>
		/// At CheckNothing the answer is true at once; otherwise usages are collected once and
		/// every plugin is checked against every app-store and user module.
		/// </summary>
		public Boolean IsComplete() {
			if (SecurityLevel == SecurityLevel.CheckNothing) {
				return true;
			}

			HashSet<IIdentifier> idsThatNeedModuleRoles = GetProject().CollectUsages().IdsThatNeedModuleRoles;

			foreach (IModuleSecurityPlugin p in ModuleSecurityPluginRegistry.Instance.Plugins) {
				foreach (Core.IModule m in GetProject().GetModules(ModuleCategory.AppStoreAndUser)) {
					// Returns false at the first module that a plugin shows at the current level
					// but reports as not configured; modules the plugin hides are not checked.
					if (p.Show(m, SecurityLevel) && !p.IsConfigured(m, idsThatNeedModuleRoles)) {
						return false;
					}
				}
			}
			return true;
		}

		public void ApplyAccessRules() {
			
			// A system project gets no rules applied.
			if (GetProject().IsSystemProject) {
				return;
			}

			// Both containers write into the system module's domain model, so that model is the
			// one passed to JustDo.
			UndoManager.JustDo(GetProject().MySystemModule.DomainModel, () => {
				FileDocumentAccess.ApplyToSystemModule();
				ImageAccess.ApplyToSystemModule();
			});
		}

		/// <summary>
		/// A user role is included when it contains at least one of the given module roles: for
		/// module roles {A, B}, a role holding only B is returned, and an empty input returns an
		/// empty list.
		/// </summary>
		public IList<UserRoleIdentifier> ComputeAllowedUserRoles(IEnumerable<ModuleRoleIdentifier> moduleRoleIds) {
			return UserRoles
				.Where(userRole => moduleRoleIds.Any(moduleRoleId => userRole.Contains(moduleRoleId)))
				.Select(userRole => userRole.Identifier)
				.ToList();
		}
	}

}
