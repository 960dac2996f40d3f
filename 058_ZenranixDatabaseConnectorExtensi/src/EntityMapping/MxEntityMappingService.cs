/*
 * Compares a saved entity mapping against the current domain model and records what differs as
 * flags and attribute statuses on the mapping DTO. CompareEntityAttributes only reports whether
 * anything changed and stops at the first difference. CompareAndPrepareEntityMapping keeps going
 * and labels every attribute Normal, DatatypeChanged, Red or Green. Both resolve the mapped
 * entity, take persistability from the root of its generalization chain, and read its attributes
 * through MxEntityService. CompareAssociation separately checks that the expected association
 * between two entities still exists.
 */
using System.Linq;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using static Zenranix.DatabaseConnector.Library.Enums.AttributeStatus;

namespace Zenranix.DatabaseConnector.Extension.EntityMapping
{
    public class MxEntityMappingService
    {
        /// <summary>
        /// A null mapping leaves the DTO untouched. Any difference sets IsDataStructureChange and
        /// returns at once. EntityName is written only when the table name (ignoring case), the
        /// attribute count, and every attribute name and type all match.
        /// </summary>
        public void CompareEntityAttributes(ITableMapping aTableMapping, EntityMappingDto aEntityMappingDTO)
        {
            if (aTableMapping != null)
            {
                var entity = aTableMapping.Entity.Resolve();
                var tableName = aTableMapping.TableName;
                if (entity == null || !tableName.Equals(aEntityMappingDTO.TableName, System.StringComparison.OrdinalIgnoreCase))
                {
                    aEntityMappingDTO.IsDataStructureChange = true;
                    return;
                }
                

                SetIsPersistable(aEntityMappingDTO, entity);
                var currentAttributes = new MxEntityService().GetEntityMetadata(entity);
                var existingAttributes = aEntityMappingDTO.AttributeMetadata;
                if (currentAttributes.Count != existingAttributes.Count)
                {
                    aEntityMappingDTO.IsDataStructureChange = true;
                    return;
                }

                // Keyed by exact Name, so attribute names must match in case. ToDictionary throws
                // if two attributes share a name.
                var currentAttributesDictionary = currentAttributes.ToDictionary(obj => obj.Name);

                foreach (var existingAttribute in existingAttributes)
                {
                    if (!currentAttributesDictionary.TryGetValue(existingAttribute.Name, out var currentAttribute) || existingAttribute.Type != currentAttribute.Type)
                    {
                        aEntityMappingDTO.IsDataStructureChange = true;
                        return;

                    }
                }
                aEntityMappingDTO.EntityName = entity.Name;
            }
        }

        /// <summary>
        /// Recurses up the generalization chain until it reaches an entity with no generalization,
        /// then copies that entity's Persistable flag. For A extends B extends C, the flag read is
        /// C's.
        /// </summary>
        public void SetIsPersistable(EntityMappingDto aEntityMappingDTO, IEntity aEntity)
        {

            if (aEntity.Generalization is INoGeneralization noGeneralization)
            {
                aEntityMappingDTO.IsPersistable = noGeneralization.Persistable;
                return;
            }
            var generalEntity = ((IGeneralization)aEntity.Generalization).Generalization.Resolve();
            SetIsPersistable(aEntityMappingDTO, generalEntity);
        }

        /// <summary>
        /// The flag starts as changed, so every early exit (a missing entity, no associations, or
        /// no match) leaves it set. Only a matching association clears it and stores its name.
        /// </summary>
        public void CompareAssociation(QueryEntityMappingDto aQueryEntityMappingDto, IEntity aMainEntity, IEntity aResultsetEntity)
        {
            aQueryEntityMappingDto.IsAssociationChanged = true;
            if (aMainEntity == null || aResultsetEntity == null)
            {
                return;
            }
            var associations = aMainEntity.GetAssociations(AssociationDirection.Parent, null);
            if (associations.Count == 0)
            {
                return;
            }
            foreach (var association in associations)
            {
                // Compares unqualified names case-sensitively: the main entity must be the child
                // end and the result-set entity the parent end.
                if (association.Child.QualifiedName.Name.Equals(aMainEntity.Name) &&
                    association.Parent.QualifiedName.Name.Equals(aResultsetEntity.Name))
                {
                    aQueryEntityMappingDto.IsAssociationChanged = false;
                    aQueryEntityMappingDto.EntityAssociationName = association.Association.Name;
                    return;
                }
            }
        }

        /// <summary>
        /// Does not stop at the first difference. It rewrites each saved attribute's names and
        /// status, then appends entity attributes that were not matched. A deleted entity is the
        /// only early exit after the null check.
        /// </summary>
        public void CompareAndPrepareEntityMapping(ITableMapping aTableMapping, EntityMappingDto aEntityMappingDto)
        {
            if (aTableMapping == null)
            {
                return;
            }

            var currentEntity = aTableMapping.Entity.Resolve();
            if (currentEntity == null)
            {
                aEntityMappingDto.IsEntityDeleted = true;
                aEntityMappingDto.IsDataStructureChange = true;
                return;
            }
            aEntityMappingDto.EntityName = currentEntity.Name;
            SetIsPersistable(aEntityMappingDto, currentEntity);

            var currentAttributes = new MxEntityService().GetEntityMetadata(currentEntity);
            var existingAttributes = aEntityMappingDto.AttributeMetadata;
            // Despite its name, this dictionary holds the table mapping's columns keyed by
            // lowercased column name. currentColumnsDictionary holds the entity's attributes keyed
            // by lowercased attribute name. Lookups below lowercase the saved name to match.
            var currentAttributesDictionary = aTableMapping.GetColumns().ToDictionary(columnMapping => columnMapping.ColumnName.ToLower());
            var currentColumnsDictionary = currentAttributes.ToDictionary(obj => obj.Name.ToLower());
            // A count mismatch flags a change but does not return, so the statuses are still
            // filled in.
            if (currentAttributesDictionary.Count != existingAttributes.Count)
            {
                SetDataStructureChangeAndUpdateEntityFlag(aEntityMappingDto);
            }
            foreach (var existingAttribute in existingAttributes)
            {
                if (!currentAttributesDictionary.ContainsKey(existingAttribute.Name.ToLower()))
                {
                    SetDataStructureChangeAndUpdateEntityFlag(aEntityMappingDto);
                }
                // The saved name matches a column, so it moves to columnName and Name takes the
                // mapped attribute's name. For example, a saved "customer_id" mapped to CustomerId
                // ends with columnName "customer_id" and Name "CustomerId".
                if (currentAttributesDictionary.TryGetValue(existingAttribute.Name.ToLower(), out var currentColumn) && currentColumn != null)
                {
                    existingAttribute.columnName = existingAttribute.Name;
                    existingAttribute.Name = currentColumn.Attribute.Name;
                    existingAttribute.attributeStatus = Normal;
                    if (currentColumnsDictionary.TryGetValue(currentColumn.Attribute.Name.ToLower(), out var currentAttribute))
                    {
                        currentAttribute.attributeStatus = Normal;
                        CompareDataTypeAndSetStatus(existingAttribute, currentAttribute, aEntityMappingDto);
                    }
                    else
                    {
                        // The column points to an attribute that the entity no longer reports. The
                        // entry is marked Red and its Name reverts to the column name.
                        existingAttribute.attributeStatus = Red;
                        SetDataStructureChangeAndUpdateEntityFlag(aEntityMappingDto);
                        existingAttribute.Name = existingAttribute.columnName;
                    }
                }
                else if (currentColumnsDictionary.TryGetValue(existingAttribute.Name.ToLower(), out var currentExistingAttribute) && currentExistingAttribute != null)
                {
                    existingAttribute.attributeStatus = Normal;
                    currentExistingAttribute.attributeStatus = Normal;
                    existingAttribute.columnName = existingAttribute.Name;
                    CompareDataTypeAndSetStatus(existingAttribute, currentExistingAttribute, aEntityMappingDto);
                }
                else
                {
                    existingAttribute.attributeStatus = Red;
                    existingAttribute.columnName = existingAttribute.Name;
                    SetDataStructureChangeAndUpdateEntityFlag(aEntityMappingDto);
                }
            }

            // Any entity attribute that the loop did not mark Normal or DatatypeChanged is marked
            // Green and appended.
            foreach (var currentAttribute in currentAttributes)
            {
                if (currentAttribute.attributeStatus != Normal && currentAttribute.attributeStatus != DatatypeChanged)
                {
                    currentAttribute.attributeStatus = Green;
                    aEntityMappingDto.AttributeMetadata.Add(currentAttribute);
                }
            }
        }

        /// <summary>
        /// Callers pass the saved attribute first and the entity attribute second. When the types
        /// differ, both are marked DatatypeChanged and the change flags are set.
        /// </summary>
        private void CompareDataTypeAndSetStatus(AttributeMetadataDto aCurrentAttribute, AttributeMetadataDto aExistingAttribute, EntityMappingDto aEntityMappingDto)
        {
            if (!aExistingAttribute.Type.Equals(aCurrentAttribute.Type))
            {
                aCurrentAttribute.attributeStatus = DatatypeChanged;
                aExistingAttribute.attributeStatus = DatatypeChanged;
                SetDataStructureChangeAndUpdateEntityFlag(aEntityMappingDto);
            }
        }   
        private void SetDataStructureChangeAndUpdateEntityFlag(EntityMappingDto aEntityMappingDto)
        {
            aEntityMappingDto.IsUpdateExistingEntity = true;
            aEntityMappingDto.IsDataStructureChange = true;
        }
    }
}
