/*
 * Inspects the entity mappings of a query configuration to decide whether entities must be
 * created, and joins mapped entity names into readable text.
 */
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public class EntityMappingUtils
    {
        /// <summary>
        /// Returns true at the first mapping flagged as a data structure change; a null or empty
        /// list returns false.
        /// </summary>
        public static bool IsDataStructureChanged(IList<EntityMappingDto> aEntityMappingDtoList)
        {
            if (aEntityMappingDtoList == null)
            {
                return false;
            }

            if (aEntityMappingDtoList.Count > 0)
            {
                foreach (var entityMappingDto in aEntityMappingDtoList)
                {
                    if (entityMappingDto.IsDataStructureChange)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Names are joined with " and " between every pair, so A, B, C gives "A and B and C". A
        /// single entry returns its own name, and null or empty returns an empty string.
        /// </summary>
        public static string GetEntityName(IList<EntityMappingDto> entityMappingDtoList)
        {
            if (entityMappingDtoList == null || entityMappingDtoList.Count == 0)
            {
                return string.Empty;
            }

            if (entityMappingDtoList.Count == 1)
            {
                return entityMappingDtoList[0].EntityName;
            }

            var entityNames = entityMappingDtoList[0].EntityName;
            for (var index = 1; index < entityMappingDtoList.Count; index++)
            {
                entityNames = $"{entityNames} and {entityMappingDtoList[index].EntityName}";
            }

            return entityNames;
        }

        /// <summary>
        /// Creation is needed for a new query mapping, a changed data structure, IsDMLToSelect
        /// being set, or changed associations. Evaluation stops at the first true condition.
        /// </summary>
        public static bool IsEntityCreationNeeded(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            return aDatabaseConfigurationDTO.IsNewQueryMapping
                   || IsDataStructureChanged(aDatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList)
                   || aDatabaseConfigurationDTO.QueryEntityMappingDto.IsDMLToSelect
                   || aDatabaseConfigurationDTO.QueryEntityMappingDto.IsAssociationChanged;
        }
    }
}
