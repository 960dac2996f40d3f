/*
 * Declares user roles within project security. The public side reads module role ids, the
 * identifier, the check-security flag and a Guid. It also offers an access test against secured
 * documents, the runtime-manageable roles and a system administrator test. The internal side adds
 * settable description and management flags, the stored module role id list, calls to replace, add
 * or remove module roles and manageable role names, and two rename calls.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Security
{
    public interface IUserRole : IDocumentObject<IProjectSecurity>, IIdentifiable, INamedObject
    {
        IEnumerable<ModuleRoleIdentifier> ModuleRoleIds { get; }

        UserRoleIdentifier Identifier { get; }
        bool CheckSecurity { get; }
        bool HasAccessTo(ISecuredDocument secObj);
        /// <summary>
        /// Uses new, so this Guid hides an inherited member of the same name.
        /// </summary>
        new Guid Guid { get; }
        IEnumerable<UserRoleIdentifier> RuntimeManageableRoles { get; }
        bool GetIsSystemAdministrator();
    }

    internal interface IUserRoleInternal : IUserRole
    {
        IList<ModuleRoleIdentifier> DbModuleRoleIds { get; }

        new string Description { get; set; }
        new bool ManageAllRoles { get; set; }
        /// <summary>
        /// These new redeclarations make members that are read-only elsewhere settable through this
        /// internal interface.
        /// </summary>
        new bool CheckSecurity { get; set; }
        new IEnumerable<IUserRole> ManageableRoles { get; }
        new bool ManageUsersWithoutRoles { get; set; }

        void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds);
        void SetManageableRoleNames(IEnumerable<UserRoleIdentifier> newManageableRoleNames);
        new bool Rename(Operations.IRenamer renamer, ActionMode mode, string newName);
        bool ObsoleteRename(ActionMode mode, string newName);
        void AddModuleRole(ModuleRole moduleRole);
        void RemoveModuleRole(ModuleRole moduleRole);
    }
}
