/*
 * Extension helpers that classify domain model entities and look up entities, attributes and
 * associations. Only the Image and FileDocument identifiers make an entity a system entity here.
 * GetMsdName, FindEntity and FindSystemEntityId build on those two identifiers, to choose a full
 * name or to fall back to the system module. The system attribute and association lists are found
 * by subtracting a query that leaves system members out from the same query that includes them.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class EntityUtil
    {
        public static bool IsSystemEntity(this IEntity entity)
        {
            if (entity == null)
            {
                return false;
            }

            return IsSystemEntity(entity.Identifier);
        }

        public static bool IsSystemEntity(this EntityIdentifier entityId)
        {
            if (entityId == null)
            {
                return false;
            }

            // Only Image and FileDocument count, so other system module entities such as User
            // return false here.
            if (entityId == SystemModule.ImageId)
            {
                return true;
            }

            if (entityId == SystemModule.FileDocumentId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets whether an entity is a user entity. This can either directly be the system module User entity or any
        /// specialization thereof.
        /// </summary>
        public static bool IsUserEntity(this IEntity entity)
        {
            if (entity == null)
            {
                return false;
            }
            
            if (entity.Identifier == SystemModule.UserId)
            {
                return true;
            }

            // Resolves the User entity through the given entity, so the specialization test
            // compares against an entity rather than an identifier.
            var userEntity = SystemModule.UserId.Resolve(entity);
            if (entity.IsSpecializationOf(userEntity))
            {
                return true;
            }

            return false;
        }

        public static string GetMsdName(this IEntity entity)
        {
            if (entity == null)
            {
                return string.Empty;
            }

            // System entities are named by FullName and other entities by Name; a null entity
            // gives an empty string.
            return IsSystemEntity(entity) ? entity.FullName : entity.Name;
        }

        public static List<IAttr> GetSystemAttributes(this IEntity entity)
        {
            // The set without system attributes is subtracted from the set with them. What
            // remains are the system attributes.
            var systemAttrs = entity.GetAttributes(includeInherited: true, includeSystem: false);

            // Except keeps the order of the full attribute list, and Reverse then returns the
            // system attributes in the opposite order.
            return entity.GetAttributes(includeInherited: true, includeSystem: true)
                .Except(systemAttrs)
                .Reverse()
                .ToList();
        }

        public static List<IAssociation> GetSystemAssociations(this IEntity entity)
        {
            // Both queries pass identical arguments except the fourth, which is false here and
            // true below; the associations that only the second query returns are the result.
            var systemAssocs = entity.GetAssociations(true, AssociationDirection.Both,
                AllowedAssociationType.All, false, false);

            return entity.GetAssociations(true, AssociationDirection.Both,
                AllowedAssociationType.All, true, false)
                .Except(systemAssocs)
                .ToList();
        }

        public static IEntity FindEntity(this IDomainModel domainModel, string entityName, bool includeSystemDomainModel)
        {
            // Matches on the plain name, case-sensitively, in this domain model only.
            var entity = domainModel.Entities.FirstOrDefault(e => e.Name == entityName);
            // A match, or a caller that excludes the system domain model, returns here; otherwise
            // entity is still null.
            if (entity != null || !includeSystemDomainModel)
            {
                return entity;
            }

            // Only FileDocument and Image are resolved from the system module; any other missing
            // name returns null.
            if (entityName == "FileDocument")
            {
                entity = SystemModule.FileDocumentId.Resolve(domainModel);
            }

            if (entityName == "Image")
            {
                entity = SystemModule.ImageId.Resolve(domainModel);
            }

            return entity;
        }

        /// <summary>
        /// Maps a full name to the Image or FileDocument identifier; null, empty or any other name
        /// gives null.
        /// </summary>
        public static EntityIdentifier FindSystemEntityId(string entityFullName)
        {
            if (string.IsNullOrEmpty(entityFullName))
            {
                return null;
            }

            if (entityFullName == SystemModule.ImageId.FullName)
            {
                return SystemModule.ImageId;
            }

            if (entityFullName == SystemModule.FileDocumentId.FullName)
            {
                return SystemModule.FileDocumentId;
            }

            return null;
        }
    }
}
