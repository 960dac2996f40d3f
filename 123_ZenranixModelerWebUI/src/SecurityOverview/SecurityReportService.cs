/*
 * Builds read-only security report data for a project: user roles, the modules they reach, the
 * documents and module roles each role may use, and per-entity access rules merged per role. The
 * constructor and Refresh cache two sorted lists, UserRoles and Modules, and most public methods
 * read from those caches rather than from the project. GetEntitiesAccessRules hands each entity's
 * rules to CombineAccessRules, which groups them and calls CreateAccessRuleData, which in turn
 * uses CombineMemberAccess and HasAccess to work out read and write per member. Most results are
 * lazy LINQ queries, so they are evaluated when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.SecurityOverview
{
    public class SecurityReportService : ISecurityReportService
    {
        private readonly IProject project;

        /// <summary>
        /// Only roles that hold at least one module role, sorted by name;
        /// GetUserRolesAndModulesData relies on this order to pick its first role.
        /// </summary>
        private List<IUserRole> UserRoles { get; set; }

        /// <summary>
        /// Modules in the project's own order, without the application module.
        /// </summary>
        private List<IModule> Modules { get; set; }

        /// <summary>
        /// The caller's app-store filter is used here, while Refresh always uses
        /// IncludeRequiredFromAppStore.
        /// </summary>
        public SecurityReportService(IProject project, AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.IncludeRequiredFromAppStore)
        {
            this.project = project;
            this.UserRoles = project.Security.UserRoles
                .Where(userRole => userRole.ModuleRoleIds.Any())
                .OrderBy(u => u.Name)
                .ToList();
            this.Modules = project.GetOrderedModules(ModuleTypeFilter.ExcludeApplicationModule, appStoreModuleFilter)
                .ToList();
        }

        /// <summary>
        /// Rebuilds both caches from the project's current state; anything read before this call
        /// still holds the old lists.
        /// </summary>
        public void Refresh()
        {
            this.UserRoles = project.Security.UserRoles
                .Where(userRole => userRole.ModuleRoleIds.Any())
                .OrderBy(u => u.Name)
                .ToList();
            this.Modules = project.GetOrderedModules(ModuleTypeFilter.ExcludeApplicationModule, AppStoreModuleFilter.IncludeRequiredFromAppStore).ToList();
        }

        public IEnumerable<IUserRole> GetUserRoles()
        {
            return UserRoles;
        }

        public IEnumerable<IModule> GetModules()
        {
            return Modules;
        }

        /// <summary>
        /// A module belongs to the role when a module role's ParentId equals the module's
        /// Identifier, and the result keeps the cached module order.
        /// </summary>
        public IEnumerable<IModule> GetUserRoleModules(IUserRole userRole)
        {
            var userRoleModules = userRole?.ModuleRoleIds.Select(m => m.ParentId);

            return Modules.Where(module => userRoleModules.Contains(module.Identifier));
        }

        /// <summary>
        /// With no cached roles this returns an empty default object, and it skips the guest and
        /// administrator lookup.
        /// </summary>
        public UserRolesAndModulesData GetUserRolesAndModulesData()
        {
            if (this.UserRoles.Count <= 0)
            {
                return new UserRolesAndModulesData();
            }

            // The module list below is built only for UserRoles[0], the first role by name, for
            // example "Admin" before "User".
            var (anonymousUserRole, administratorsUserRoles) = GetAnonymousAndAdminUserRoles()!;

            return new UserRolesAndModulesData
            {
                UserRoles = this.UserRoles.Select(userRole => new UserRoleData{Id = userRole.Identifier.ToString(), Name = userRole.Name}),
                Modules = this.GetUserRoleModules(this.UserRoles[0]).Select(module => new ModuleData {Id = module.Identifier.ToString(), Name = module.Name, IsImportedModule = module.FromAppStore }),
                AnonymousUserRole = anonymousUserRole,
                AdministratorUserRoles = administratorsUserRoles
            };
        }

        public IEnumerable<UserRoleData> GetUserRolesData()
        {
            return this.UserRoles.Select(userRole => new UserRoleData {Id = userRole.Identifier.ToString(), Name = userRole.Name});
        }

        /// <summary>
        /// Returns the names of documents of the given type in the module, including those found by
        /// GetDocuments(true), that list this role among their allowed roles.
        /// </summary>
        public IEnumerable<string> GetAccessibleDocuments<TDocument>(IModule selectedModule, UserRoleIdentifier userRoleId) where TDocument : ISecuredDocument
        {
            return selectedModule
                .GetDocuments(true)
                .OfType<TDocument>()
                .Where(p => p.GetAllowedUserRoleIds().Contains(userRoleId))
                .Select(p => p.Name);
        }

        /// <summary>
        /// Documents with no allowed roles are left out even when the predicate accepts them.
        /// </summary>
        public IEnumerable<DocumentData> GetAccessibleDocuments(IModule selectedModule, Predicate<ISecuredDocument> predicate)
        {
            return selectedModule
                .GetDocuments(true)
                .OfType<ISecuredDocument>()
                .Where(d => predicate(d) && d.AllowedRoleIds.Any())
                .Select(p => new DocumentData
                {
                    Name = p.Name,
                    Type = p.DocumentType.Name.ToString(),
                    UserRoles = p.GetAllowedUserRoleIds().Select(r => r.Name)
                });
        }

        /// <summary>
        /// Keeps ModuleRolesSorted order and lists only the module roles the selected user role
        /// holds.
        /// </summary>
        public IEnumerable<ModuleRoleData> GetModuleRolesData(IModule selectedModule, IUserRole selectedUserRole)
        {
            return selectedModule.ModuleSecurity.ModuleRolesSorted
                .Where(moduleRole => selectedUserRole.ModuleRoleIds.Contains(moduleRole.Identifier))
                .Select(moduleRole => new ModuleRoleData
                {
                    Name = moduleRole.Name,
                    Id = moduleRole.Identifier.ToString(),
                    Description = moduleRole.Description,
                });
        }

        /// <summary>
        /// Scans every project role, including roles the cached list leaves out because they hold
        /// no module roles.
        /// </summary>
        public (string anonymousUserRole, HashSet<string> administratorUserRoles) GetAnonymousAndAdminUserRoles()
        {
            IUserRole anonymousUserRole = null;
            var administratorsUserRoles = new HashSet<string>();

            foreach (var userRole in project.Security.UserRoles)
            {
                // A guest role is recorded only when guest access is on and a guest role name is
                // set, and the first role with that name is used.
                if (anonymousUserRole == null && project.Security.EnableGuestAccess && !string.IsNullOrEmpty(project.Security.GuestUserRoleName) &&
                    userRole.Name == project.Security.GuestUserRoleName)
                {
                    anonymousUserRole = userRole;
                }
                if (userRole.GetIsSystemAdministrator())
                {
                    administratorsUserRoles.Add(userRole.Name);
                }
            }

            // Returns an empty string when no guest role matched; administrator names are stored
            // in a set, so a repeated name appears once.
            return (anonymousUserRole?.Name ?? "", administratorsUserRoles);
        }

        /// <summary>
        /// Without userRoleId, every rule of an entity counts; with it, only rules that allow that
        /// role count, and entities left with no rules are dropped.
        /// </summary>
        public IEnumerable<EntityData> GetEntitiesAccessRules(IModule module, UserRoleIdentifier userRoleId = null)
        {
            return from entity in module.DomainModel.Entities.OrderBy(e => e.Name)
                   let entityAccessRules = userRoleId != null
                       ? entity.AccessRules.Where(rule => rule.GetAllowedUserRoles().Contains(userRoleId)).ToList()
                       : entity.AccessRules
                   where entityAccessRules.Any()
                   let attributes = entity.GetAttributes()
                   let associations = entity.GetAssociations(true)
                   let members = attributes.Select(attribute => new MemberData
                   {
                       // Attributes come before associations, and a member is marked inherited
                       // when the entity does not contain or own it.
                       Name = attribute.NameAndType,
                       Id = attribute.Identifier.ToString(),
                       Kind = "attribute",
                       Type = attribute.Type.ToString(),
                       IsInherited = !DocumentObjectUtil.IsContainedBy(attribute, entity)
                   }).Concat(associations.Select(association => new MemberData
                   {
                       Name = association.Name,
                       Id = association.Identifier.ToString(),
                       Kind = "association",
                       Type = association.GetDataType(entity).ToString(),
                       IsInherited = !entity.IsOwnerOf(association)
                   }))
                   let combinedAccessRules = !entityAccessRules.Any()
                       ? Array.Empty<AccessRuleData>()
                       : CombineAccessRules(entityAccessRules, entity, module, members, userRoleId)
                   let allMemberAccess = combinedAccessRules.SelectMany(rule => rule.MemberAccess)
                   let membersWithAccess = members.Where(member => allMemberAccess.Any(ma => ma.MemberId == member.Id && ma.HasRead))
                   select new EntityData
                   {
                       // Members lists only members that at least one combined rule lets this role
                       // read.
                       Id = entity.Identifier.ToString(),
                       Name = entity.Name,
                       IsPersistable = entity.Persistable,
                       AccessRules = combinedAccessRules,
                       Members = membersWithAccess,
                       Module = module.Name
                   };
        }

        /// <summary>
        /// Splits the rules into those with and without an XPath constraint and returns one
        /// AccessRuleData per role in each split, listing the rules without XPath first.
        /// </summary>
        private static IEnumerable<AccessRuleData> CombineAccessRules(IList<AccessRule> accessRules, INamedObject entity, IFolder module, IEnumerable<MemberData> members, UserRoleIdentifier userRoleId = null)
        {
            // Key true holds rules with no XPath constraint and key false holds constrained rules;
            // a missing key gives an empty sequence.
            var ruleWithoutXpathLookup = accessRules.ToLookup(rule => rule.XPathConstraint == null);

            var accessRulesWithoutXPath = ruleWithoutXpathLookup[true];
            var combinedAccessRules = new List<AccessRuleData>();
            if (accessRulesWithoutXPath.Any())
            {
                if (userRoleId != null)
                {
                    // When a role is given, every rule without XPath is merged into a single entry
                    // for that role.
                    combinedAccessRules = [CreateAccessRuleData(entity.Name, module.Name, members, userRoleId.Name, accessRulesWithoutXPath)];
                }
                else
                {
                    // Builds one entry per distinct role; for rules A allowing R1 and R2 and rule
                    // B allowing R2, R1 gets [A] and R2 gets [A, B].
                    var userRoleAccessRules = accessRulesWithoutXPath
                        .SelectMany(a => a.GetAllowedUserRoles())
                        .ToHashSet()
                        .ToDictionary(u => u, u => accessRulesWithoutXPath.Where(a => a.GetAllowedUserRoles().Contains(u)));
                    combinedAccessRules.AddRange(userRoleAccessRules.Select(kv => CreateAccessRuleData(entity.Name, module.Name, members, kv.Key.Name, kv.Value)!));
                }
            }

            // Constrained rules are grouped by their XPath text, so rules with the same constraint
            // text are merged together.
            var accessRulesWithXPath = ruleWithoutXpathLookup[false].GroupBy(rule => rule.XPathConstraint?.ToString());
            var combinedXPathRules = accessRulesWithXPath.SelectMany(group =>
            {
                var xPathConstraint = group.Key;
                // Takes the first non-empty caption in the group and uses an empty string when
                // there is none.
                var xPathCaption = group.FirstOrDefault(rule => !string.IsNullOrEmpty(rule.XPathConstraintCaption))?.XPathConstraintCaption ?? "";
                if (userRoleId != null)
                {
                    // With a role given, each XPath group yields exactly one entry.
                    return [CreateAccessRuleData(entity.Name, module.Name, members, userRoleId.Name, group, xPathConstraint, xPathCaption)!];
                }
                var userRoleAccessRules = group
                    .SelectMany(u => u.GetAllowedUserRoles())
                    .ToHashSet()
                    .ToDictionary(u => u, u => group.Where(a => a.GetAllowedUserRoles().Contains(u)));
                return userRoleAccessRules.Select(rules => CreateAccessRuleData(entity.Name, module.Name, members, rules.Key.Name, rules.Value, xPathConstraint, xPathCaption)!);
            });
            return combinedAccessRules.Concat(combinedXPathRules);
        }

        /// <summary>
        /// Create and delete are allowed when any merged rule allows them; the Id for a rule
        /// without XPath starts with "-", for example "-Admin-Order-Sales".
        /// </summary>
        private static AccessRuleData CreateAccessRuleData(string entity, string module, IEnumerable<MemberData> members, string userRole, IEnumerable<AccessRule> rules, string? xPath = null, string? xPathCaption = null) => new()
        {
            Id = $"{xPath}-{userRole}-{entity}-{module}",
            MemberAccess = CombineMemberAccess(rules, members),
            AllowCreate = rules.Any(rule => rule.AllowCreate),
            AllowDelete = rules.Any(rule => rule.AllowDelete),
            UserRole = userRole,
            XPathConstraint = xPath,
            XPathCaption = xPathCaption
        };

        /// <summary>
        /// For each member, read is granted by a ReadOnly or ReadWrite entry in any rule, while
        /// write needs ReadWrite.
        /// </summary>
        private static IEnumerable<MemberAccessData> CombineMemberAccess(IEnumerable<AccessRule> rulesToBeCombined, IEnumerable<MemberData> members)
        {
            return members.Select(member =>
            {
                // The rules are turned into an array, unless they already are one, so the three
                // HasAccess scans below do not enumerate the source again.
                var rules = rulesToBeCombined as AccessRule[] ?? rulesToBeCombined.ToArray();

                return new MemberAccessData
                {
                    MemberId = member.Id,
                    HasRead = (HasAccess(rules, member, MemberAccessRights.ReadOnly) || HasAccess(rules, member, MemberAccessRights.ReadWrite)),
                    HasWrite = HasAccess(rules, member, MemberAccessRights.ReadWrite)
                };
            });
        }

        /// <summary>
        /// Members are matched by comparing string Ids.
        /// </summary>
        private static bool HasAccess(IEnumerable<AccessRule> rules, MemberData member, MemberAccessRights accessRight)
        {
            // Only a rule's first entry for the member is checked; a rule with null MemberAccesses
            // or no entry for the member grants nothing.
            return rules.Any(rule => rule.MemberAccesses?.FirstOrDefault(ma => ma.MemberId.ToString() == member.Id)?.AccessRights == accessRight);
        }
    }
}
