/*
 * Supplies security report data: user roles, modules, a user role's modules, entity access rules,
 * accessible documents and module roles for a selected module and user role, plus the anonymous
 * role name and the set of administrator roles.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.SecurityOverview
{
    public interface ISecurityReportService
    {
        IEnumerable<IUserRole> GetUserRoles();
        IEnumerable<IModule> GetModules();
        IEnumerable<IModule> GetUserRoleModules(IUserRole userRole);
        UserRolesAndModulesData GetUserRolesAndModulesData();
        /// <summary>
        /// When userRoleId is omitted it is default(UserRoleIdentifier).
        /// </summary>
        IEnumerable<EntityData> GetEntitiesAccessRules(IModule module, UserRoleIdentifier userRoleId = default);
        IEnumerable<UserRoleData> GetUserRolesData();
        void Refresh();
        /// <summary>
        /// This generic overload limits results to one ISecuredDocument type and returns strings;
        /// the next filters by a predicate and returns DocumentData.
        /// </summary>
        IEnumerable<string> GetAccessibleDocuments<TDocument>(IModule selectedModule, UserRoleIdentifier userRoleId) where TDocument : ISecuredDocument;
        IEnumerable<DocumentData> GetAccessibleDocuments(IModule selectedModule, System.Predicate<ISecuredDocument> predicate);
        IEnumerable<ModuleRoleData> GetModuleRolesData(IModule selectedModule, IUserRole selectedUserRole);
        (string anonymousUserRole, HashSet<string> administratorUserRoles) GetAnonymousAndAdminUserRoles();
    }
}
