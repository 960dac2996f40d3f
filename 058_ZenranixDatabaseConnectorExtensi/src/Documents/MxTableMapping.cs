/*
 * Builds a table mapping for an entity from a DTO that describes the table's columns and the
 * attribute metadata. GetTableMapping asks GetAttributeAndColumnMapping to pair the entity's
 * attributes with columns. For each pair it then creates a column mapping whose SQL type comes
 * from CreateSqlDataType. Every model object is created through the IModel passed to the
 * constructor. Attributes that have no matching column get no column mapping.
 */
using System.Linq;
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using System;

namespace Zenranix.DatabaseConnector.Extension.Documents
{
    public class MxTableMapping
    {
        readonly IModel model;

        public MxTableMapping(IModel aModel)
        {
            model = aModel;
        }

        /// <summary>
        /// Create MxTableMapping
        /// </summary>
        /// <param name="aEntity"></param>
        /// <param name="aEntityMappingDto"></param>
        /// <returns></returns>
        public ITableMapping GetTableMapping(IEntity aEntity, EntityMappingDto aEntityMappingDto)
        {
            // The mapping refers to the entity by its qualified name, and column mappings are
            // added in the order the entity returns its attributes.
            ITableMapping tableMapping = model.Create<ITableMapping>();
            tableMapping.TableName = aEntityMappingDto.TableName;
            tableMapping.Entity = aEntity.QualifiedName;

            var attributeAndColumnMapping = GetAttributeAndColumnMapping(aEntity, aEntityMappingDto);
            attributeAndColumnMapping.ForEach(attributeAndColumn =>
            {
                IColumnMapping columnMapping = model.Create<IColumnMapping>();
                columnMapping.Attribute = attributeAndColumn.Item1;
                columnMapping.ColumnName = attributeAndColumn.Item2.Name;
                // The kind of type object is picked by column size first, and DataTypeName is then
                // set on whichever kind comes back.
                ISqlDataType sqlDataType = CreateSqlDataType(attributeAndColumn.Item2.ColumnSize);
                sqlDataType.DataTypeName = attributeAndColumn.Item2.SqlDataType;
                columnMapping.SqlDataType = sqlDataType;
                tableMapping.AddColumn(columnMapping);
            });
            return tableMapping;
        }

        /// <summary>
        /// Create Sql Data type for respective size
        /// </summary>
        /// <param name="aColumnSize"></param>
        /// <returns></returns>
        private ISqlDataType CreateSqlDataType(int aColumnSize)
        {
            // For example, ColumnSize 255 gives a limited-length type with Length 255, while 0 or
            // a negative size gives a simple type with no length.
            if (aColumnSize > 0)
            {
                var limitedSizeType = model.Create<ILimitedLengthSqlDataType>();
                limitedSizeType.Length = aColumnSize;
                return limitedSizeType;
            }
            return model.Create<ISimpleSqlDataType>();
        }

        /// <summary>
        /// Map attribute to column
        /// </summary>
        /// <param name="aEntity"></param>
        /// <param name="aEntityMappingDto"></param>
        /// <returns></returns>
        public List<(IQualifiedName<IAttribute>, ColumnMetadataDto)> GetAttributeAndColumnMapping(IEntity aEntity, EntityMappingDto aEntityMappingDto)
        {
            // Keys are sanitized column names and are compared case-sensitively, so two columns
            // that sanitize to the same name make ToDictionary throw.
            var columnNameToColumnMetadata = aEntityMappingDto.ColumnMetadata.ToDictionary(
                columnMetadata => EntityUtils.HandleReservedWordsAndSanitizationForColumns(columnMetadata.Name),
                columnMetadata => columnMetadata);
            // Only metadata marked Deleted is kept here, and the loop below skips any entity
            // attribute whose name appears in it. Duplicate names among these entries make
            // ToDictionary throw.
            var attributeNameToAttributeMetadata = aEntityMappingDto.AttributeMetadata.Where(attribute => attribute.attributeStatus == AttributeStatus.Deleted).ToDictionary(
                attribute => attribute.Name,
                attribute => attribute);
            var attributeAndColumnMapping = new List<(IQualifiedName<IAttribute>, ColumnMetadataDto)>();
            foreach (var attribute in aEntity.GetAttributes())
            {
                if (!attributeNameToAttributeMetadata.ContainsKey(attribute.Name))
                {
                    // The column name comes from the matching metadata, or falls back to the
                    // attribute's own name when no entry matches or the entry's column name is
                    // null.
                    var expectedColumnName = GetColumnNameForAttribute(attribute, aEntityMappingDto.AttributeMetadata) ?? attribute.Name;
                    // If no column has the expected name, the attribute is left out without any
                    // error.
                    if (columnNameToColumnMetadata.TryGetValue(expectedColumnName, out var column))
                    {
                        attributeAndColumnMapping.Add((attribute.QualifiedName, column));
                    }
                }
            }
            return attributeAndColumnMapping;
        }

        private string GetColumnNameForAttribute(IAttribute attribute, IList<AttributeMetadataDto> aAttributeMetadata)
        {
            foreach (AttributeMetadataDto attributeMetadata in aAttributeMetadata)
            {
                // Names are compared without regard to case, and the first matching entry wins
                // whatever its status.
                if (attribute.Name.ToLower().Equals(attributeMetadata.Name.ToLower()))
                {
                    return attributeMetadata.columnName;
                }
            }
            return null;
        }

    }
}
