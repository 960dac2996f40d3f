/*
 * Represents a project-level user role in security settings: a Guid, a name, a description, its
 * module-role identifiers, the user roles it may manage, and flags. Most values sit in UndoAware
 * fields changed through UndoManager, while the name is a plain field changed only through Rename.
 * Several Runtime-retained properties derive values from the stored ones, such as the full role
 * list when ManageAllRoles is on. The role is identified by name, so its Identifier follows
 * renames. Usage collection and Check test module roles against the System module, and both relax
 * their rules when the container's security level is CheckNothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Security
{
    [DebuggerDisplay("User role {Name}")]
    [SelectableElement]
    [ModelClass("Security", "UserRole")]
    internal class UserRole : DocumentObject<IProjectSecurity>, IUserRoleInternal
    {
        /// <summary>
        /// Not UndoAware; Rename supplies the delegates that set and restore it.
        /// </summary>
        private string name;
        private readonly UndoAware<string> _description;
        private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;
        private readonly UndoAware<bool> _manageAllRoles;
        private readonly UndoAwareList<UserRoleIdentifier> manageableRoleIds;
        private readonly UndoAware<bool> _manageUsersWithoutRoles;
        private readonly UndoAware<bool> _checkSecurity;

        public UserRole(IProjectSecurity container, string name)
            : base(container)
        {
            // Each new role gets a fresh Guid; the lists start empty, the manage flags false and
            // CheckSecurity true.
            Guid = System.Guid.NewGuid();
            this.name = name;
            _description = new UndoAware<string>(this, "", false);
            moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this, false);
            _manageAllRoles = new UndoAware<bool>(this, false, false);
            manageableRoleIds = new UndoAwareList<UserRoleIdentifier>(this, false);
            _manageUsersWithoutRoles = new UndoAware<bool>(this, false, false);
            _checkSecurity = new UndoAware<bool>(this, true, false);
        }

        /// <summary>
        /// Chains to the public constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        private UserRole(ProjectSecurity container)
            : this(container, "")
        {
        }

        #region IUserRole Members

        [ModelProperty("GUID", RetentionType.Retain, IsIdentifier = true)]
        public Guid Guid { get; set; }

        [ModelProperty("Name", RetentionType.Retain)]
        public string Name
        {
            get { return name; }
            private set { name = value; }
        }

        [ModelProperty("Description", RetentionType.Retain)]
        public string Description
        {
            get { return _description.Value; }
            set { UndoManager.PropDo(this, "description", delegate { _description.Value = value; }); }
        }

        /// <summary>
        /// Returns the live stored list, so adding to it here skips the single undo step that
        /// SetModuleRoleIds wraps around its change.
        /// </summary>
        [ModelProperty("ModuleRoles", RetentionType.Initial)]
        public IList<ModuleRoleIdentifier> DbModuleRoleIds
        {
            get { return moduleRoleIds; }
        }

        [ModelProperty("ManageAllRoles", RetentionType.Initial)]
        public bool ManageAllRoles
        {
            get { return _manageAllRoles.Value; }
            set
            {
                UndoManager.PropDo(this, "manage all roles",
                                   delegate { _manageAllRoles.Value = value; });
            }
        }

        /// <summary>
        /// Lazy query: each enumeration resolves every stored identifier again against this role's
        /// context.
        /// </summary>
        public IEnumerable<IUserRole> ManageableRoles
        {
            get
            {
                return from id in DbManageableRoleIds
                       select id.Resolve(this);
            }
        }

        [ModelProperty("ManageableRoles", RetentionType.Initial)]
        public UndoAwareList<UserRoleIdentifier> DbManageableRoleIds
        {
            get { return manageableRoleIds; }
        }

        /// <summary>
        /// When ManageAllRoles is set, this returns identifiers of every role in the container,
        /// including this one. Example: roles A, B and C, where A has ManageAllRoles; A yields [A,
        /// B, C] whatever its stored list holds. Otherwise it returns the stored list.
        /// </summary>
        [ModelProperty("ManageableRoles", RetentionType.Runtime)]
        public IList<UserRoleIdentifier> RuntimeManageableRoles
        {
            get
            {
                return ManageAllRoles
                           ? Container.UserRoles.Select(u => u.Identifier).ToList()
                           : manageableRoleIds;
            }
        }

        /// <summary>
        /// True only when the module roles include the System administrator module role.
        /// </summary>
        [ModelProperty("IsSystemAdministrator", RetentionType.Runtime)]
        protected bool IsSystemAdministrator
        {
            get { return moduleRoleIds.Contains(SystemModule.AdministratorModuleRoleId); }
        }

        [ModelProperty("ManageUsersWithoutRoles", RetentionType.Initial)]
        public bool ManageUsersWithoutRoles
        {
            get { return _manageUsersWithoutRoles.Value; }
            set
            {
                UndoManager.PropDo(this, "manage users without roles",
                                   delegate { _manageUsersWithoutRoles.Value = value; });
            }
        }

        /// <summary>
        /// Example: ManageAllRoles true and ManageUsersWithoutRoles false still gives true.
        /// </summary>
        [ModelProperty("ManageUsersWithoutRoles", RetentionType.Runtime)]
        protected bool RuntimeManageUsersWithoutRoles
        {
            get { return ManageAllRoles || ManageUsersWithoutRoles; }
        }

        /// <summary>
        /// Built from Name on each call; identifiers taken before a rename keep the old name.
        /// </summary>
        public UserRoleIdentifier Identifier
        {
            get { return new UserRoleIdentifier(Name); }
        }

        [ModelProperty("CheckSecurity", RetentionType.Retain)]
        public bool CheckSecurity
        {
            get { return _checkSecurity.Value; }
            set { UndoManager.PropDo(this, "check security", delegate { _checkSecurity.Value = value; }); }
        }

        /// <summary>
        /// Shared by every role: reserved words allowed, and names at most 255 characters.
        /// </summary>
        private static readonly NameConfig nameConfig = new NameConfig {AllowJavaAndZenranixReservedWords = true, MaxLength = 255};

        public static NameConfig NameConfig
        {
            get { return nameConfig; }
        }

        /// <summary>
        /// oldName is captured before the Renamer runs so that its second delegate can restore it.
        /// The names of existing user roles are passed along, and the Renamer's result is returned
        /// unchanged.
        /// </summary>
        public bool Rename(ActionMode mode, string newName)
        {
            string oldName = name;
            return new Renamer(GetProject(), null).Rename(mode, this, nameConfig, name, newName, Container.GetUserRoleNames(),
                                              delegate { name = newName; },
                                              delegate { name = oldName; }, null, true);
        }

        #endregion

        #region IUserRoleInternal Members

        public IEnumerable<ModuleRoleIdentifier> ModuleRoleIds
        {
            get { return moduleRoleIds; }
        }

        /// <summary>
        /// Clears the list and refills it inside one undo step, keeping duplicates. The input must
        /// not be a lazy view over ModuleRoleIds, because the list is emptied before the input is
        /// enumerated.
        /// </summary>
        public void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds)
        {
            UndoManager.Do(this, "set module roles",
                           delegate
                               {
                                   moduleRoleIds.Clear();
                                   moduleRoleIds.AddRange(newModuleRoleIds);
                               });
        }

        /// <summary>
        /// Drops repeats while keeping first-seen order: input [A, B, A] stores [A, B]. Like
        /// SetModuleRoleIds, it clears before reading the input.
        /// </summary>
        public void SetManageableRoleNames(IEnumerable<UserRoleIdentifier> newManageableRoleNames)
        {
            UndoManager.Do(this, "change manageable roles of role '" + Name + "'", delegate
                       {
                           manageableRoleIds.Clear();
                           foreach (UserRoleIdentifier id in newManageableRoleNames)
                           {
                               if (!manageableRoleIds.Contains(id))
                               {
                                   manageableRoleIds.Add(id);
                               }
                           }
                       });
        }

        #endregion

        #region IHasUsages Members

        /// <summary>
        /// Manageable-role usages are always reported; module-role usages are flagged to be ignored
        /// in checks when the security level is CheckNothing.
        /// </summary>
        void IHasUsages.CollectUsages(UsagesInfo usages)
        {
            bool suppressChecks = Container.SecurityLevel == SecurityLevel.CheckNothing;
            foreach (UserRoleIdentifier userRoleId in DbManageableRoleIds)
            {
                usages.AddUsage(this, userRoleId, "Manageable roles");
            }

            foreach (ModuleRoleIdentifier moduleRoleId in DbModuleRoleIds)
            {
                usages.AddUsage(this, moduleRoleId, "Module roles").IgnoreInChecks(suppressChecks);
            }
        }

        #endregion

        /// <summary>
        /// The name is always checked; the module-role rules apply only when security is not
        /// CheckNothing.
        /// </summary>
        internal void Check(IProblems problems)
        {
            ProblemsUtil.CheckName(problems, nameConfig, this, Name);

            if (Container.SecurityLevel != SecurityLevel.CheckNothing)
            {
                // At least one module role must belong to the System module.
                if (!ModuleRoleIds.Any(m => m.ParentId.Equals(SystemModule.ModuleId)))
                {
                    problems.AddError(ProblemDescriptions.CE0156__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_SYSTEM_MODULE_ROLE)
                            .At(this);
                }

                // All is true on an empty sequence, so a role with no module roles gets both
                // CE0156 and CE0157; a role holding only System.User gets CE0157 alone.
                if (ModuleRoleIds.All(m => m.ParentId.Equals(SystemModule.ModuleId)))
                {
                    problems.AddError(
                        ProblemDescriptions.CE0157__USER_ROLE_SHOULD_HAVE_AT_LEAST_ONE_MODULE_ROLE_FROM_ANOTHER_MODULE_THAN_SYSTEM)
                            .At(this);
                }
            }
        }

        #region IUserRole Members

        /// <summary>
        /// Null yields false. Otherwise the allowed ids are cast into a set, and access is granted
        /// when any of this role's module roles is in it; an element of another type makes Cast
        /// throw InvalidCastException.
        /// </summary>
        public bool HasAccessTo(ISecuredDocument secObj)
        {
            if (secObj == null)
            {
                return false;
            }
            HashSet<Identifier<ModuleRole>> securedItemIds = secObj.AllowedRoleIds.Cast<Identifier<ModuleRole>>().ToSet();
            return ModuleRoleIds.Any(securedItemIds.Contains);
        }

        #endregion

        #region IIdentifyable Members

        /// <summary>
        /// Explicit interface form that returns the same name-based identifier.
        /// </summary>
        Identifier IIdentifiable.Identifier
        {
            get { return Identifier; }
        }

        #endregion

        #region IHelpPageNameProvider Members
        public override string GetHelpPageName()
        {
            return "user-role";
        }
        #endregion

        /// <summary>
        /// These helpers write to the stored list directly, with no duplicate check; Remove drops
        /// only the first matching identifier.
        /// </summary>
        public void AddModuleRole(ModuleRole moduleRole)
        {
            DbModuleRoleIds.Add(moduleRole.Identifier);
        }

        public void AddModuleRole(ModuleRoleIdentifier moduleRoleId)
        {
            DbModuleRoleIds.Add(moduleRoleId);
        }

        public void RemoveModuleRole(ModuleRole moduleRole)
        {
            DbModuleRoleIds.Remove(moduleRole.Identifier);
        }
    }
}
