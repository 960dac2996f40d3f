/*
 * Builds domain model content from a service definition: first entities with their attributes and
 * generalizations, then associations. It also converts data types between their text form and
 * DataType values. Entities must be added before associations, because associations resolve both
 * of their ends by name from the domain model. Each added entity, attribute and association gets a
 * storage guid and an ID derived from its own guid, or a fresh random one, combined with the
 * caller's guidBase and a per-field suffix. GetTypeSpecification and GetDataType work in opposite
 * directions over the same type specification text.
 */
namespace Zenranix.Modeler.Integration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Enumerations;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    public static class MsdUtil
    {
        public static string GetTypeSpecification(DataType type)
        {
            // Kinds other than enumeration, object and list, and types with no identifier, yield
            // an empty string.
            var result = string.Empty;
            switch (type.Kind)
            {
                case DataTypeKind.Enumeration:
                    if (type.EnumerationId != null)
                    {
                        result = type.EnumerationId.Name;
                    }

                    break;

                case DataTypeKind.List:
                case DataTypeKind.Object:
                    if (type.EntityId != null)
                    {
                        // System entities keep their full qualified name, the form GetEntityId
                        // matches for System.FileDocument and System.Image. Other entities give
                        // their bare name, which GetEntityId places in the implementation module.
                        if (EntityUtil.IsSystemEntity(type.EntityId))
                        {
                            result = type.EntityId.FullName;
                        }
                        else
                        {
                            result = type.EntityId.Name;
                        }
                    }

                    break;
            }

            return result;
        }

        public static void AddEntities(this IDomainModel domainModel, IEnumerable<MsdEntity> msdEntities, Guid guidBase)
        {
            // All entities are created before any generalization is set, so an entity may name a
            // generalization that appears later in the input.
            var entityMapping = new Dictionary<MsdEntity, IEntity>();
            foreach (var msdEntity in msdEntities)
            {
                var entity = domainModel.AddEntity(msdEntity, guidBase);
                // Passing the same MsdEntity instance twice makes Dictionary.Add throw.
                entityMapping.Add(msdEntity, entity);
            }

            foreach (var mapping in entityMapping)
            {
                if (!string.IsNullOrEmpty(mapping.Key.GeneralizationName))
                {
                    var generalizationEntity = FindEntity(domainModel, mapping.Key.GeneralizationName);
                    // A generalization name that matches no entity is skipped silently, leaving
                    // the entity without a generalization.
                    if (generalizationEntity != null)
                    {
                        mapping.Value.SetGeneralization(generalizationEntity);
                    }
                }
            }
        }

        private static IEntity FindEntity(IDomainModel domainModel, string entityName)
        {
            // System entity names resolve through the system module first. Other names match only
            // entities in this domain model, and the result is null when none matches.
            var systemEntityId = EntityUtil.FindSystemEntityId(entityName);
            if (systemEntityId != null)
            {
                return systemEntityId.Resolve(domainModel);
            }

            return domainModel.Entities.FirstOrDefault(e => e.Name == entityName);
        }

        private static IEntity AddEntity(this IDomainModel domainModel, MsdEntity msdEntity, Guid guidBase)
        {
            var entity = new Entity(domainModel, msdEntity.Name, new Location(msdEntity.LocationX, msdEntity.LocationY));

            // A non-empty guid string must be in a format the Guid constructor accepts, or
            // FormatException is thrown. An empty one gives a new random guid, so the derived ids
            // then differ on every import.
            var guid = string.IsNullOrEmpty(msdEntity.Guid) ? Guid.NewGuid() : new Guid(msdEntity.Guid);
            // The storage guid and the ID share the source guid but use different suffixes, giving
            // two distinct derivation inputs for the same entity.
            entity.DataStorageGuid = GuidUtil.Create(guid, guidBase.ToString() + "EntityGuid");
            entity.ID = GuidUtil.Create(guid, guidBase.ToString() + "EntityID");

            entity.SetPersistable(msdEntity.Persistable);
            entity.AddAttributes(msdEntity.Attributes, guidBase);

            // The entity is added to the model only after its attributes and persistability are
            // set.
            domainModel.AddEntity(entity);
            return entity;
        }

        private static void AddAttributes(this IEntity entity, IEnumerable<MsdAttribute> msdAttributes, Guid guidBase)
        {
            foreach (var msdAttribute in msdAttributes)
            {
                entity.AddAttribute(msdAttribute, guidBase);
            }
        }

        private static void AddAttribute(this IEntity entity, MsdAttribute msdAttribute, Guid guidBase)
        {
            var attribute = CreateTypedAttribute(entity, msdAttribute);
            var guid = string.IsNullOrEmpty(msdAttribute.Guid) ? Guid.NewGuid() : new Guid(msdAttribute.Guid);
            attribute.DataStorageGuid = GuidUtil.Create(guid, guidBase.ToString() + "AttributeGuid");
            attribute.ID = GuidUtil.Create(guid, guidBase.ToString() + "AttributeID");

            var stringType = attribute.Type as StringAttributeType;
            // Length is copied only for string attributes; other attribute types ignore it.
            if (stringType != null)
            {
                stringType.Length = msdAttribute.Length;
            }

            attribute.SetDefaultValue(msdAttribute.DefaultValue);

            entity.AddAttribute(attribute);
        }

        private static Attr CreateTypedAttribute(IEntity entity, MsdAttribute msdAttribute)
        {
            var attributeType = msdAttribute.AttributeType;
            // An empty enumeration name gives no enumeration. Otherwise the name is qualified with
            // the entity's module, so Status in module Sales becomes Sales.Status.
            var enumerationId = msdAttribute.EnumerationName == "" ? null : NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString($"{entity.GetModule().Name}.{msdAttribute.EnumerationName}");

            return new Attr(entity, msdAttribute.Name, AttrUtil.ToAttributeType(attributeType, enumerationId));
        }

        /// <summary>
        /// Call this after AddEntities, since both ends of each association are found by name among
        /// entities already in the model.
        /// </summary>
        public static void AddAssociations(this IDomainModel domainModel, IEnumerable<MsdAssociation> msdAssociations, Guid guidBase)
        {
            foreach (var msdAssociation in msdAssociations)
            {
                domainModel.AddAssociation(msdAssociation, guidBase);
            }
        }

        private static void AddAssociation(this IDomainModel domainModel, MsdAssociation msdAssociation, Guid guidBase)
        {
            var parentEntity = FindEntity(domainModel, msdAssociation.ParentEntityName);
            var childEntity = FindEntity(domainModel, msdAssociation.ChildEntityName);

            var associationType = EnumUtil.Parse<AssociationType>(msdAssociation.AssociationType);
            var owner = EnumUtil.Parse<AssociationOwner>(msdAssociation.AssociationOwner);

            var parentDeleteBehavior = EnumUtil.Parse<DeletingBehavior>(msdAssociation.ParentDeleteBehavior);
            var childDeleteBehavior = EnumUtil.Parse<DeletingBehavior>(msdAssociation.ChildDeleteBehavior);

            // The same guid rules apply as for entities, with association-specific suffixes for
            // the storage guid and the ID.
            var guid = string.IsNullOrEmpty(msdAssociation.Guid) ? Guid.NewGuid() : new Guid(msdAssociation.Guid);

            var associationGuid = GuidUtil.Create(guid, guidBase.ToString() + "AssociationGuid");
            var associationId = GuidUtil.Create(guid, guidBase.ToString() + "AssociationID");

            switch (msdAssociation.AssociationKind)
            {
                case "Association":
                    // A local association casts both ends to Entity and places them at the parent
                    // and child locations given in the definition.
                    var association = new Association(domainModel, msdAssociation.Name, associationGuid, associationType, owner, new AssociationDeleteBehavior(null, parentDeleteBehavior, childDeleteBehavior, true), (Entity)parentEntity, string.Empty, null, ExportLevel.Hidden, (Entity)childEntity, new Location(msdAssociation.ParentX, msdAssociation.ParentY), new Location(msdAssociation.ChildX, msdAssociation.ChildY))
                    {
                        ID = associationId,
                    };

                    domainModel.AddAssociation(association);
                    break;

                case "CrossAssociation":
                {
                    // A cross association keeps only the child entity's identifier and has no
                    // child location.
                    var crossAssociation = new CrossAssociation(domainModel, msdAssociation.Name, associationGuid, associationType, owner, new AssociationDeleteBehavior(null, parentDeleteBehavior, childDeleteBehavior, true), (Entity)parentEntity, string.Empty, null, ExportLevel.Hidden, childEntity.Identifier)
                    {
                        ID = associationId,
                    };
                    domainModel.AddCrossAssociation(crossAssociation);
                    break;
                }

                default:
                    // Unknown kinds are logged and nothing is added; the loop in AddAssociations
                    // continues with the next item.
                    Log.ErrorFormat("Unsupported Association ({0}) in Zenranix Service Definition file", msdAssociation.Name);
                    break;
            }
        }

        private static EntityIdentifier GetEntityId(ModuleIdentifier implementationModuleId, string typeSpecification)
        {
            // Only these two system names map to system entities. Any other text, including a bare
            // name such as Customer, becomes an entity of the implementation module.
            switch (typeSpecification)
            {
                case "System.FileDocument":
                    return SystemModule.FileDocumentId;
                case "System.Image":
                    return SystemModule.ImageId;
                default:
                    return new EntityIdentifier(implementationModuleId, typeSpecification);
            }
        }

        public static DataType GetDataType(ModuleIdentifier implementationModuleId, string dataType, string typeSpecification)
        {
            var kind = ParseDataTypeKind(dataType);
            switch (kind)
            {
                case DataTypeKind.Object:
                    return DataType.Object(GetEntityId(implementationModuleId, typeSpecification));
                case DataTypeKind.List:
                    return DataType.List(GetEntityId(implementationModuleId, typeSpecification));
                case DataTypeKind.Enumeration:
                    // Enumeration text is treated as the name of an enumeration in the
                    // implementation module.
                    return DataType.FromEnumerationId(new EnumerationIdentifier(implementationModuleId, typeSpecification));
            }

            // Other kinds ignore the type specification.
            return DataType.FromKind(kind);
        }

        private static DataTypeKind ParseDataTypeKind(string dataType)
        {
            if (dataType == "Float" || dataType == "Currency")
            {
                return DataTypeKind.Decimal;
            }

            // Older definition files name the enumeration kind EntityOrEnumeration.
            if (dataType == "EntityOrEnumeration")
            {
                return DataTypeKind.Enumeration;
            }

            // Other text must equal a DataTypeKind member name exactly, case included; no match
            // returns default(DataTypeKind) rather than failing.
            return EnumUtil.GetValues<DataTypeKind>().FirstOrDefault(k => k.ToString() == dataType);
        }
    }
}
