/*
 * Builds and edits domain-model entities from database column metadata. CreateEntityObject makes a
 * new entity at a free diagram spot and turns each column into an attribute through
 * CreateAttribute. CreateAttribute sets the name and asks GetAttributeType for a type based on the
 * column's data type string. UpdateEntityObject uses the same two helpers to apply Added and
 * Changed attribute statuses to an entity that already exists. GetEntity, IsEntityUnique and
 * IsEntityNameReservedKeyword check names before saving, and GetEntityMetadata reads attribute
 * names and types back out of an entity.
 */
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DatabaseConnector.Extension.EntityMapping;
public class MxEntityService
{
    /// <summary>
    /// The entity is built but not added to the module's domain model, so the caller decides
    /// whether it joins the model. The cast of Generalization to INoGeneralization expects the
    /// fresh entity to carry no generalization, and throws InvalidCastException otherwise.
    /// </summary>
    public IEntity CreateEntityObject(IModel aModel, IModule aModule, EntityMappingDto aEntityMappingDto)
    {
        var lEntity = aModel.Create<IEntity>();
        lEntity.Name = aEntityMappingDto.EntityName;
        lEntity.Location = GetAvailableLocationForEntityInDomainModel(aModule.DomainModel);
        ((INoGeneralization)lEntity.Generalization).Persistable = aEntityMappingDto.IsPersistable;

        // Passing an empty rename means each attribute takes its name from its column name after
        // sanitization.
        foreach (var lColumnMetaData in aEntityMappingDto.ColumnMetadata)
        {
            // Calling create attribute method for creating attribute
            var lAttribute = CreateAttribute(aModel, lColumnMetaData, string.Empty);
            lEntity.AddAttribute(lAttribute);
        }
        return lEntity;
    }

    /// <summary>
    /// A non-empty aRenamedAttributeName replaces the column name. Either way the name is sanitized
    /// for reserved words before it is checked and assigned, so the stored name can differ from
    /// both inputs.
    /// </summary>
    private IAttribute CreateAttribute(IModel aModel, ColumnMetadataDto aColumnMetaDataDTO, string aRenamedAttributeName)
    {
        var lAttribute = aModel.Create<IAttribute>();

        string lColumnName = aColumnMetaDataDTO.Name;
        if (!string.IsNullOrEmpty(aRenamedAttributeName))
        {
            lColumnName = aRenamedAttributeName;
        }

        // Sanitizing first means IsValidName sees the final name rather than the raw column name.
        lColumnName = EntityUtils.HandleReservedWordsAndSanitizationForColumns(lColumnName);
        EntityUtils.IsValidName(lColumnName);

        lAttribute.Name = lColumnName;
        lAttribute.Type = GetAttributeType(aModel, aColumnMetaDataDTO);

        return lAttribute;
    }

    private IAttributeType GetAttributeType(IModel aModel, ColumnMetadataDto aColumnMetaDataDTO)
    {
        IAttributeType lAttributeType;

        // Matches both .NET type names such as Int32 and upper-case names such as INTEGER. The
        // match is case-sensitive, so a value like int32 falls through to default. TimeSpan maps
        // to DateTime, while Guid and Char map to string.
        switch (aColumnMetaDataDTO.DataType)
        {
            case "Int16":
            case "Int32":
            case "UInt16":
            case "UInt32":
            case "INTEGER":
                lAttributeType = aModel.Create<IIntegerAttributeType>();
                break;
            case "Int64":
            case "UInt64":
            case "LONG":
                lAttributeType = aModel.Create<ILongAttributeType>();
                break;
            case "Single":
            case "Double":
            case "Decimal":
            case "DECIMAL":
                lAttributeType = aModel.Create<IDecimalAttributeType>();
                break;
            case "String":
            case "STRING":
            case "Char":
            case "Guid":
                // Only string types take a size: the column's ColumnSize becomes the attribute
                // length.
                lAttributeType = aModel.Create<IStringAttributeType>();
                ((IStringAttributeType)lAttributeType).Length = aColumnMetaDataDTO.ColumnSize;
                break;
            case "DateTime":
            case "TimeSpan":
            case "DATETIME":
                lAttributeType = aModel.Create<IDateTimeAttributeType>();
                break;
            case "Boolean":
            case "BOOLEAN":
                lAttributeType = aModel.Create<IBooleanAttributeType>();
                break;
            // Byte types and any unlisted type throw E014 carrying the SQL type name, so one
            // unsupported column stops the whole entity from being built.
            case "SByte":
            case "Byte[]":
            case "Byte":
                throw new MxSaveEntityException(MessageUtils.JoinWithComma("E014", aColumnMetaDataDTO.SqlDataType));
            default:
                throw new MxSaveEntityException(MessageUtils.JoinWithComma("E014", aColumnMetaDataDTO.SqlDataType));
        }

        return lAttributeType;
    }

    /// <summary>
    /// Walks candidate points (xy + offset, xy). xy runs 0, 30, and so on up to 270; once it passes
    /// 250 the offset grows by 30 and xy restarts at 0, with offsets 0 to 240 tried. A point is
    /// taken when any entity lies less than 10 units away on both X and Y. Example: with entities
    /// at (0,0) and (32,28), both (0,0) and (30,30) are taken, so (60,60) is returned. If every
    /// candidate is taken, (0,0) is returned.
    /// </summary>
    private static Zenranix.StudioPro.ExtensionsAPI.Model.Location GetAvailableLocationForEntityInDomainModel(IDomainModel aDomainModel)
    {
        var lOccupiedLocations = aDomainModel.GetEntities().Select(i => i.Location).ToList();
        int lXAdditional = 0;
        int lXYLocation = 0;

        // 250 is the default value for specifying where to find an available entity location
        while (lXAdditional <= 250)
        {
            var lResult = lOccupiedLocations
                .Any(i => (Math.Abs(i.X - (lXYLocation + lXAdditional)) < 10)
                && Math.Abs(i.Y - lXYLocation) < 10);

            if (!lResult)
            {
                return new Zenranix.StudioPro.ExtensionsAPI.Model.Location(lXYLocation + lXAdditional, lXYLocation);
            }
            if (lXYLocation >= 250)
            {
                lXAdditional = lXAdditional + 30;
                lXYLocation = 0;
            }
            else
            {
                lXYLocation = lXYLocation + 30;
            }
        }
        return new Zenranix.StudioPro.ExtensionsAPI.Model.Location(0, 0);
    }

    /// <summary>
    /// PrefixReservedKeyword changes the name only when it is reserved, so any case-sensitive
    /// difference between input and output marks a reserved name.
    /// </summary>
    public bool IsEntityNameReservedKeyword(EntityMappingDto aEntityMappingDto)
    {
        string lEntityName = aEntityMappingDto.EntityName;
        string lAddedPrefixEntityName = EntityUtils.PrefixReservedKeyword(lEntityName);
        return lEntityName.Equals(lAddedPrefixEntityName) ? false : true;
    }

    /// <summary>
    /// Returns nothing on success. A clash, ignoring case, with an entity or a non-excluded
    /// enumeration of the same name throws E015 with the name attached as entityName.
    /// </summary>
    public void IsEntityUnique(IModule aModule, EntityMappingDto aEntityMappingDto)
    {
        if (GetEntity(aModule, aEntityMappingDto.EntityName) != null || CheckIfNameAlreadyInUse(aEntityMappingDto.EntityName, aModule))
        {
            var lExceptionDetails = new TranslationMessageDto
            {
                MessageCode = "E015"
            };
            lExceptionDetails.MessageData.Add("entityName", aEntityMappingDto.EntityName);
            throw new MxSaveEntityException(MessageUtils.JoinWithComma("E015", aEntityMappingDto.EntityName), lExceptionDetails);
        }
    }

    /// <summary>
    /// Returns the first entity whose name matches ignoring case, or null when none does.
    /// </summary>
    public IEntity? GetEntity(IModule module, string aEntityName)
    {
        foreach (var lEntity in module.DomainModel.GetEntities())
        {
            if (string.Equals(aEntityName, lEntity.Name, StringComparison.OrdinalIgnoreCase))
            {
                return lEntity;
            }
        }
        return null;
    }
    /// <summary>
    /// Only enumeration documents are checked, and excluded ones are skipped.
    /// </summary>
    private static bool CheckIfNameAlreadyInUse(string aEntityName, IModule aModule)
    {
        var lMatchingEnumeration = aModule.GetDocuments()
        .OfType<IEnumeration>()
        .FirstOrDefault(lEnumeration => !lEnumeration.Excluded &&
            string.Equals(lEnumeration.Name, aEntityName, StringComparison.OrdinalIgnoreCase));
        if (lMatchingEnumeration != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each type comes from the string form of the attribute's type via
    /// EntityUtils.GetAttributeDataType, and the list keeps the order of GetAttributes.
    /// </summary>
    public List<AttributeMetadataDto> GetEntityMetadata(IEntity aEntity)
    {
        var lAttributeMetadataList = new List<AttributeMetadataDto>();

        foreach (var lAttribute in aEntity.GetAttributes())
        {
            var lAttributeMetadataDTO = new AttributeMetadataDto
            {
                Name = lAttribute.Name,
                Type = EntityUtils.GetAttributeDataType(lAttribute.Type.ToString()),
            };
            lAttributeMetadataList.Add(lAttributeMetadataDTO);
        }
        return lAttributeMetadataList;
    }

    /// <summary>
    /// A null entity makes this a no-op. Only Added and Changed statuses are acted on; any other
    /// status leaves the entity's attributes as they are.
    /// </summary>
    public void UpdateEntityObject(IModel aModel, IEntity? existingEntity, EntityMappingDto aEntityMappingDto)
    {
        if (existingEntity == null)
        {
            return;
        }
        // The comparison is case-sensitive, so a change only in letter case still renames the
        // entity.
        if (!existingEntity.Name.Equals(aEntityMappingDto.EntityName))
        {
            existingEntity.Name = aEntityMappingDto.EntityName;
        }
        // Keys are sanitized column names, so later lookups match only when columnName holds the
        // sanitized form. Two columns that sanitize to the same key make ToDictionary throw
        // ArgumentException.
        var lColumnMetadataSanitized = aEntityMappingDto.ColumnMetadata.ToDictionary(columnMetadata => EntityUtils.HandleReservedWordsAndSanitizationForColumns(columnMetadata.Name), columnMetadata => columnMetadata);
        foreach (var lAttributeMetadata in aEntityMappingDto.AttributeMetadata)
        {
            if (lAttributeMetadata.attributeStatus == Library.Enums.AttributeStatus.Added)
            {
                lColumnMetadataSanitized.TryGetValue(lAttributeMetadata.columnName, out var lColumnMetadataDTO);
                // A rename is passed only when the attribute name differs from the raw column name
                // ignoring case; otherwise CreateAttribute derives the name from the column.
                // Example: column ORDER_ID with attribute order_id gives an empty rename.
                var lRenamedAttributeName = (lAttributeMetadata.Name.Equals(lColumnMetadataDTO.Name, StringComparison.OrdinalIgnoreCase)) ? string.Empty : lAttributeMetadata.Name;
                var lAttribute = CreateAttribute(aModel, lColumnMetadataDTO, lRenamedAttributeName);
                existingEntity.AddAttribute(lAttribute);
            }
            if (lAttributeMetadata.attributeStatus == Library.Enums.AttributeStatus.Changed)
            {
                lColumnMetadataSanitized.TryGetValue(lAttributeMetadata.columnName, out var lColumnMetadataDTO);
                // The attribute is found by name ignoring case, and only its type is replaced; its
                // name is kept.
                var lModifiedAttribute = existingEntity.GetAttributes().FirstOrDefault(existingAttribute => existingAttribute.Name.Equals(lAttributeMetadata.Name, StringComparison.OrdinalIgnoreCase));
                lModifiedAttribute.Type = GetAttributeType(aModel, lColumnMetadataDTO);
            }
        }
    }
}
