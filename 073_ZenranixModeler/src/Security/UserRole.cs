/*
 * Models a user role in the project security document: its name, GUID and description, the module
 * roles it grants and the user roles it may manage. Undoable state lives in UndoAware fields and
 * lists, and bulk changes go through UndoManager.Do as single steps. The name is a plain field,
 * which Rename changes through IRenamer with set and restore callbacks. Private ModelProperty
 * members expose the stored lists as Internal and computed runtime values as Cache; the computed
 * values expand ManageAllRoles. Check, HasAccessTo and CollectUsages all read the same module-role
 * list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Security
{
	[SelectableElement]
	[ModelClass("Security", "UserRole", SdkName = "Security$UserRole")]
	[DebuggerDisplay("User role {Name}")]
	public sealed class UserRole : DocumentObject<IProjectSecurity>, IUserRoleInternal
	{
		/// <summary>
		/// Shared by Rename and Check so renaming and validation apply the same name rules.
		/// </summary>
		private static readonly NameConfig nameConfig = NameConfig.AllowReservedMaxLength255Config;

		/// <summary>
		/// Returns the live list typed as IList, so callers can change it directly instead of going
		/// through SetModuleRoleIds.
		/// </summary>
		public IList<ModuleRoleIdentifier> DbModuleRoleIds => moduleRoleIds;

		public IEnumerable<IUserRole> ManageableRoles
		{
			// Deferred: each enumeration resolves every stored identifier again against this
			// role's context.
			get { return ManageableRoleIdsStorage.Select(id => IdentifierUtil.Resolve<IUserRole>(id, this)); }
		}

		public IEnumerable<UserRoleIdentifier> ManageableRoleIds
		{
			get
			{
				return ManageableRoleIdsStorage;
			}
		}

		/// <summary>
		/// With ManageAllRoles on, this returns every role in the container, this one included; for
		/// roles A, B and C, role A yields [A, B, C] whatever its stored list holds. Otherwise it
		/// returns the stored list itself.
		/// </summary>
		private IList<UserRoleIdentifier> GetManageableRolesRuntimeIds()
		{
			return ManageAllRoles
				? Container.UserRoles.Select(u => u.Identifier).ToList()
				: manageableRoleIds;
		}

		/// <summary>
		/// Gets the manageable roles from the project security. If <see cref="ManageAllRoles"/> is set, the project will be
		/// queries for all roles to find the complete list.
		/// </summary>
		public IEnumerable<UserRoleIdentifier> RuntimeManageableRoles
		{
			get { return GetManageableRolesRuntimeIds(); }
		}

		/// <summary>
		/// True only when the system Administrator module role is among this role's module roles.
		/// </summary>
		public bool GetIsSystemAdministrator()
		{
			return moduleRoleIds.Contains(SystemModule.AdministratorModuleRoleId);
		}

		/// <summary>
		/// ManageAllRoles implies the other flag, so ManageAllRoles true with
		/// ManageUsersWithoutRoles false still yields true.
		/// </summary>
		private bool GetManageUsersWithoutRolesRuntime()
		{
			return ManageAllRoles || ManageUsersWithoutRoles;
		}

		private string name;
		/// <summary>
		/// A new identifier is built from the current Name on each read, so an identifier taken
		/// before a rename keeps the old name.
		/// </summary>
		public UserRoleIdentifier Identifier => new UserRoleIdentifier(Name);

		private Guid guid;
		private readonly UndoAware<string> _description;
		private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;
		private readonly UndoAware<bool> _manageAllRoles;
		private readonly UndoAwareList<UserRoleIdentifier> manageableRoleIds;
		private readonly UndoAware<bool> _manageUsersWithoutRoles;
		private readonly UndoAware<bool> _checkSecurity;

		public static NameConfig NameConfig => nameConfig;

		/// <summary>
		/// The old name is captured first so the restore callback can put it back; the renamer also
		/// gets the current role names and decides the result.
		/// </summary>
		public bool Rename(IRenamer renamer, ActionMode mode, string newName)
		{
			var oldName = name;
			return renamer.Rename(GetProject(), mode, this, nameConfig, name, newName, Container.GetUserRoleNames(), () => { name = newName; }, () => { name = oldName; }, null, true, true);
		}

		public bool ObsoleteRename(ActionMode mode, string newName)
		{
			return Rename(ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName);
		}

		public IEnumerable<ModuleRoleIdentifier> ModuleRoleIds => moduleRoleIds;

		/// <summary>
		/// Clear and AddRange run as one undo step. The new sequence is enumerated after Clear, so
		/// a lazy query over this role's own module roles would see an empty list.
		/// </summary>
		public void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds)
		{
			UndoManager.Do(this, "set module roles", () =>
			{
				moduleRoleIds.Clear();
				moduleRoleIds.AddRange(newModuleRoleIds);
			});
		}

		/// <summary>
		/// Duplicates are dropped and first-seen order is kept, so [A, B, A] is stored as [A, B].
		/// </summary>
		public void SetManageableRoleNames(IEnumerable<UserRoleIdentifier> newManageableRoleNames)
		{
			UndoManager.Do(this, "change manageable roles of role '" + Name + "'", () =>
			{
				manageableRoleIds.Clear();
				foreach (var newManageableRoleName in newManageableRoleNames)
				{
					if (!manageableRoleIds.Contains(newManageableRoleName))
					{
						manageableRoleIds.Add(newManageableRoleName);
					}
				}
			});
		}

		/// <summary>
		/// The name is always checked; the composition rules apply only when security is not
		/// CheckNothing. With no module roles, Any is false and All is true, so both CE0156 and
		/// CE0157 are reported.
		/// </summary>
		internal void Check(IProblems problems)
		{
			ProblemsUtil.CheckName(problems, nameConfig, this, Name);
			if (Container.SecurityLevel != SecurityLevel.CheckNothing)
			{
				if (!ModuleRoleIds.Any(m => m.ParentId.Equals(SystemModule.ModuleId)))
				{
					problems.AddError(ProblemDescriptions.CE0156__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_SYSTEM_MODULE_ROLE).At(this);
				}

				if (ModuleRoleIds.All(m => m.ParentId.Equals(SystemModule.ModuleId)))
				{
					problems.AddError(ProblemDescriptions.CE0157__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_MODULE_ROLE_FROM_ANOTHER_MODULE_THAN_SYSTEM).At(this);
				}
			}
		}

		/// <summary>
		/// A null document gives false; otherwise access needs at least one module role that is in
		/// the document's allowed set.
		/// </summary>
		public bool HasAccessTo(ISecuredDocument secObj)
		{
			if (secObj == null)
			{
				return false;
			}

			var allowedRolesOnSecuredDocument = secObj.AllowedRoleIds.Cast<Identifier<ModuleRole>>().ToSet();
			return ModuleRoleIds.Any(allowedRolesOnSecuredDocument.Contains);
		}

		Identifier IIdentifiable.Identifier => Identifier;

		/// <summary>
		/// These methods write straight to the stored list, outside any UndoManager.Do step, and
		/// add without checking for duplicates.
		/// </summary>
		public void AddModuleRole(ModuleRole moduleRole)
		{
			ModuleRoleIdsStorage.Add(moduleRole.Identifier);
		}

		public void AddModuleRole(ModuleRoleIdentifier moduleRoleId)
		{
			ModuleRoleIdsStorage.Add(moduleRoleId);
		}

		/// <summary>
		/// IList.Remove deletes only the first matching entry.
		/// </summary>
		public void RemoveModuleRole(ModuleRole moduleRole)
		{
			ModuleRoleIdsStorage.Remove(moduleRole.Identifier);
		}

		/// <summary>
		/// Each construction generates a fresh GUID, and the UndoAware fields start at their
		/// DEFAULT_ constants.
		/// </summary>
		public UserRole(IProjectSecurity container, string name) : base(container)
		{
			guid = Guid.NewGuid();
			this.name = name;
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
			moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
			_manageAllRoles = new UndoAware<bool>(this, DEFAULT_MANAGE_ALL_ROLES);
			manageableRoleIds = new UndoAwareList<UserRoleIdentifier>(this);
			_manageUsersWithoutRoles = new UndoAware<bool>(this, DEFAULT_MANAGE_USERS_WITHOUT_ROLES);
			_checkSecurity = new UndoAware<bool>(this, DEFAULT_CHECK_SECURITY);
		}

		/// <summary>
		/// Starts with DEFAULT_NAME, which is empty.
		/// </summary>
		[UsedImplicitly]
		private UserRole(IProjectSecurity container) : this(container, DEFAULT_NAME)
		{
		}

		/// <summary>
		/// The setter replaces the GUID generated in the constructor.
		/// </summary>
		[ModelProperty("GUID", RetentionType.Persistable, SdkName = "guid", IsIdentifier = true)]
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// The setter assigns directly and skips the renamer's checks and undo callbacks.
		/// </summary>
		[ModelProperty("Name", RetentionType.Persistable, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public const string DEFAULT_NAME = "";

		[ModelProperty("Description", RetentionType.Persistable, SdkName = "description")]
		public string Description
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		public const string DEFAULT_DESCRIPTION = "";

		[ModelProperty("ModuleRoles", RetentionType.Internal, SdkName = "moduleRoles")]
		private IList<ModuleRoleIdentifier> ModuleRoleIdsStorage => moduleRoleIds;

		/// <summary>
		/// Computed on every read from the current module roles; it is not stored.
		/// </summary>
		[ModelProperty("IsSystemAdministrator", RetentionType.Cache, SdkName = "isSystemAdministrator")]
		// ReSharper disable once UnusedMember.Local
		private bool IsSystemAdministrator => GetIsSystemAdministrator();


		[ModelProperty("ManageAllRoles", RetentionType.Internal, SdkName = "manageAllRoles")]
		public bool ManageAllRoles
		{
			get { return _manageAllRoles.Value; }
			set { _manageAllRoles.Value = value; }
		}

		public const bool DEFAULT_MANAGE_ALL_ROLES = false;

		/// <summary>
		/// This entry and the next share the model name "ManageableRoles". This one is the stored
		/// list; the next is the Cache value with ManageAllRoles expanded.
		/// </summary>
		[ModelProperty("ManageableRoles", RetentionType.Internal, SdkName = "manageableRoles")]
		private IList<UserRoleIdentifier> ManageableRoleIdsStorage => manageableRoleIds;

		[ModelProperty("ManageableRoles", RetentionType.Cache, SdkName = "manageableRolesRuntime")]
		// ReSharper disable once UnusedMember.Local
		private IList<UserRoleIdentifier> ManageableRolesRuntimeIds => GetManageableRolesRuntimeIds();

		[ModelProperty("ManageUsersWithoutRoles", RetentionType.Internal, SdkName = "manageUsersWithoutRoles")]
		public bool ManageUsersWithoutRoles
		{
			get { return _manageUsersWithoutRoles.Value; }
			set { _manageUsersWithoutRoles.Value = value; }
		}

		public const bool DEFAULT_MANAGE_USERS_WITHOUT_ROLES = false;

		/// <summary>
		/// Cache counterpart of the stored flag, so ManageAllRoles is folded in.
		/// </summary>
		[ModelProperty("ManageUsersWithoutRoles", RetentionType.Cache, SdkName = "manageUsersWithoutRolesRuntime")]
		// ReSharper disable once UnusedMember.Local
		private bool ManageUsersWithoutRolesRuntime => GetManageUsersWithoutRolesRuntime();

		[ModelProperty("CheckSecurity", RetentionType.Persistable, SdkName = "checkSecurity")]
		public bool CheckSecurity
		{
			get { return _checkSecurity.Value; }
			set { _checkSecurity.Value = value; }
		}

		/// <summary>
		/// Unlike the other flags, this one defaults to true.
		/// </summary>
		public const bool DEFAULT_CHECK_SECURITY = true;

		/// <summary>
		/// Reports only the explicitly stored identifiers under two labels; roles covered by
		/// ManageAllRoles alone are not reported.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			foreach (var m in ModuleRoleIdsStorage)
			{
				addUsage(this, m, "Module roles");
			}
			foreach (var m in ManageableRoleIdsStorage)
			{
				addUsage(this, m, "Manageable roles");
			}
		}

		public override string GetHelpPageName()
		{
			return "user-roles";
		}
	}
}
