/*
 * Decides whether a user role may reach entities, entity paths, attributes, associations,
 * microflows and nanoflows. Each check returns a Result that either succeeds or fails with a
 * localized message naming the object, the user role and that role's module roles in the object's
 * module. Path checks walk one step at a time and stop at the first failing association or entity,
 * reusing the member and entity checks. Entity access succeeds when any access rule shares a
 * module role with the user role, while member access is delegated to the entity's
 * IsMemberAccessible.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Navigation;

using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.WebUI.Export.Security
{
    internal static class AccessChecker
    {
        /// <summary>
        /// Checks every association and entity the path crosses and returns the first failure, so a
        /// role that can read the final entity but not an intermediate association still fails.
        /// </summary>
        public static Result CheckEntityPath(EntityPath entityPath, IEntity enclosingEntity, IUserRole userRole)
        {
            // A path without steps names a single entity, so only that entity's access rules are
            // checked.
            if (!entityPath.HasSteps) return CheckEntity(entityPath.EndPointId.Resolve(userRole), userRole);

            // entity is the entity the walk currently stands on; it starts at the enclosing entity
            // and moves forward only after a step has passed both checks.
            var entity = enclosingEntity;
            foreach (var step in entityPath.Steps)
            {
                var nextEntity = step.EntityId.Resolve(enclosingEntity);
                // System associations are not checked here, so for them only the target entity is
                // checked.
                if (!step.AssociationId.IsSystemAssociationIdentifier())
                {
                    var association = step.AssociationId.Resolve(userRole);
                    // Association access is checked on the entity that owns the association: the
                    // current entity if it owns it, otherwise the entity at the other end. For
                    // example, walking from A to B over an association that A does not own checks
                    // it on B.
                    var entityContainingAssociation = entity.IsOwnerOf(association, true) ? entity : nextEntity;
                    var associationResult = CheckAssociation(association.Identifier, entityContainingAssociation, userRole);
                    if (associationResult.Failed) return associationResult;
                }

                // The target entity is checked after the association, so when both are denied the
                // association failure is the one reported.
                var entityResult = CheckEntity(nextEntity, userRole);
                if (entityResult.Failed) return entityResult;
                entity = nextEntity;
            }

            return Result.Success();
        }

        /// <summary>
        /// The attribute is checked against the entity at the end of the entity path rather than
        /// the starting entity, and only after the whole path has passed.
        /// </summary>
        public static Result CheckAttributePath(AttributePath attributePath, IEntity enclosingEntity, IUserRole userRole)
        {
            if (attributePath.EntityPath != null)
            {
                var entityPathResult = CheckEntityPath(attributePath.EntityPath, enclosingEntity, userRole);
                if (entityPathResult.Failed) return entityPathResult;
                // Moves the attribute check onto the path's end point.
                enclosingEntity = attributePath.EntityPath.EndPointId.Resolve(enclosingEntity);
            }

            return CheckAttribute(attributePath.AttributeId, enclosingEntity, userRole);
        }

        /// <summary>
        /// write defaults to false, so callers get a read check unless they ask for write.
        /// </summary>
        public static Result CheckAssociation(AssociationIdentifier associationId, IEntity enclosingEntity, IUserRole userRole, bool write = false) =>
            CheckMember(associationId, enclosingEntity, userRole, write);

        public static Result CheckAttribute(AttributeIdentifier attributeId, IEntity enclosingEntity, IUserRole userRole, bool write = false) =>
            CheckMember(attributeId, enclosingEntity, userRole, write);

        /// <summary>
        /// Public form that accepts every access rule; the private overload lets a filter narrow
        /// which rules count.
        /// </summary>
        public static Result CheckEntity(IEntity entity, IUserRole userRole) => CheckEntity(entity, userRole, r => true);

        private static Result CheckEntity(IEntity entity, IUserRole userRole, Func<AccessRule, bool> filter)
        {
            // Passes when at least one rule both shares a module role with the user role and
            // satisfies the filter; an entity with no access rules therefore always fails.
            if (!entity.AccessRules.Any(rule => rule.ModuleRoleIds.OverlapsWith(userRole.ModuleRoleIds) && filter(rule)))
            {
                return Failure(entity, userRole);
            }

            return Result.Success();
        }

        public static Result CheckMicroflow(IMicroflow microflow, IUserRole userRole)
        {
            // Microflow and nanoflow checks only compare the allowed module roles with the user
            // role's module roles; no entity rules are involved.
            if (!microflow.AllowedRoleIds.OverlapsWith(userRole.ModuleRoleIds)) return Failure(microflow, userRole);
            return Result.Success();
        }

        public static Result CheckNanoflow(Nanoflow nanoflow, IUserRole userRole)
        {
            if (!nanoflow.AllowedRoleIds.OverlapsWith(userRole.ModuleRoleIds)) return Failure(nanoflow, userRole);
            return Result.Success();
        }

        /// <summary>
        /// Leaves the decision to the entity and, on denial, builds a two-part message: first which
        /// access was missing, then the user role's module roles in the entity's module.
        /// </summary>
        private static Result CheckMember(Identifier memberId, IEntity enclosingEntity, IUserRole userRole, bool write)
        {
            // Read and write access to attributes and to associations each get their own wording;
            // any identifier that is not an attribute identifier is worded as an association.
            string GetMessageFormat()
            {
                if (memberId is AttributeIdentifier && write)
                {
                    return "No write access to attribute '{0}' in {1} for {2} ";
                }

                return memberId switch
                       {
                           AttributeIdentifier => "No read access to attribute '{0}' in {1} for {2} ",
                           _ => write ? "No write access to association '{0}' in {1} for {2} " : "No read access to association '{0}' in {1} for {2} "
                       };
            }

            if (enclosingEntity.IsMemberAccessible(userRole, memberId, write))
            {
                return Result.Success();
            }

            var module = enclosingEntity.GetModule();
            var moduleRoleNames = GetModuleRoleNames(userRole, module);
            // The message is the formatted denial followed by a role suffix. With zero matching
            // roles the suffix says none are defined; otherwise the count picks the singular or
            // plural form. For example, roles 'A' and 'B' pick "(with roles {1} in {0})", with the
            // names joined by CommasAnd.
            return Result.Failure(Localizations.I18n(GetMessageFormat(),
                                         memberId.Name,
                                         enclosingEntity.TypeAndName(verbose: true),
                                         userRole.TypeAndName(verbose: true))
                                   .Concat(
                                        moduleRoleNames.Length == 0
                                            ? Localizations.I18n(@"(with no roles defined in {0}).", module.TypeAndName(verbose: true))
                                            : Localizations.I18nPlural(@"(with role {1} in {0}).", @"(with roles {1} in {0}).",  moduleRoleNames.Length,
                                                          module.TypeAndName(verbose: true),
                                                          moduleRoleNames.CommasAnd(" and ")
                                                         )),
                                   Array.Empty<object>()
                                  );
        }

        /// <summary>
        /// Builds the failure message for whole documents such as entities, microflows and
        /// nanoflows as one localized string; note the placeholder order differs between the
        /// no-role form and the role forms.
        /// </summary>
        private static Result Failure(IDocumentObject obj, IUserRole userRole)
        {
            var module = obj.GetModule();
            var moduleRoleNames = GetModuleRoleNames(userRole, module);

            return Result.Failure(moduleRoleNames.Length == 0
                                      ? Localizations.I18n(@"No access to {0} for {1} (with no roles defined in {2}).",
                                             obj.TypeAndName(verbose: true),
                                             userRole.TypeAndName(verbose: true),
                                             module.TypeAndName(verbose: true)
                                            )
                                      : Localizations.I18nPlural(@"No access to {0} for {1} (with role {2} in {3}).",
                                                   @"No access to {0} for {1} (with roles {2} in {3}).",
                                                   moduleRoleNames.Length,
                                                   obj.TypeAndName(verbose: true),
                                                   userRole.TypeAndName(verbose: true),
                                                   moduleRoleNames.CommasAnd(" and "),
                                                   module.TypeAndName(verbose: true)
                                                  ),
                                 Array.Empty<object>()
                                );
        }

        /// <summary>
        /// Lists only the user role's module roles whose parent is the given module, each quoted,
        /// so roles from other modules never appear in messages; the array is empty when the role
        /// has none there.
        /// </summary>
        private static string[] GetModuleRoleNames(IUserRole userRole, IModule module)
        {
            return userRole.ModuleRoleIds.Where(mri => mri.ParentId == module.Identifier).Select(mri => mri.Name.Quote()).ToArray();
        }
    }
}
