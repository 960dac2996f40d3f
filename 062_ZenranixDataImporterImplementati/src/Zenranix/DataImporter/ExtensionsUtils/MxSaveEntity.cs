/*
 * Builds a new entity with attributes from an entity mapping DTO and adds it to a module's domain
 * model, using the model, module and template set at construction. SaveEntityIntoDomainModel
 * rejects a missing module and a name clash. CreateEntity then names and places the entity, and
 * builds one attribute per column through CreateAttribute and SetAttributeType. Enumeration
 * columns also create an enumeration document.
 */
using System;
using System.Linq;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.Model;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

namespace Zenranix.DataImporter.ExtensionsUtils
{
    /// <summary>
    /// Class to save the entity and its attributes into the model
    /// </summary>
    public class MxSaveEntity
    {
        private readonly IModel model;
        /// <summary>
        /// Receives the new entity in its domain model, and also holds new enumerations when the
        /// template's container is not an IFolderBase.
        /// </summary>
        private readonly IModule module;
        /// <summary>
        /// Passed to EntityUtils.GetEntity for the duplicate check; its Container decides where new
        /// enumerations are stored.
        /// </summary>
        private readonly ITemplate dataImporterDocument;

        public MxSaveEntity(IModel model, IModule module, ITemplate dataImporterDocument)
        {
            this.model = model;
            this.module = module;
            this.dataImporterDocument = dataImporterDocument;
        }

        /// <summary>
        /// Create a new entity with its attributes in the module's domain model
        /// </summary>
        /// <param name="aEntityMappingDTO">The given entity mapping DTO</param>
        /// <returns>The entity containing entity attributes</returns>
        /// <exception cref="MxSaveEntityException"></exception>
        public IEntity SaveEntityIntoDomainModel(EntityMappingDto aEntityMappingDTO)
        {
            if (this.module != null)
            {
                // IsDuplicate is set on the caller's DTO before the throw, so it stays visible to
                // whoever catches MxSaveEntityException.
                if (EntityUtils.GetEntity(aEntityMappingDTO.EntityName, dataImporterDocument) != null)
                {
                    aEntityMappingDTO.IsDuplicate = true;
                    throw new MxSaveEntityException(MxExceptionConstants.EX_MESSAGE_002);
                }

                // create the entity
                var _newEntity = CreateEntity(aEntityMappingDTO, this.module);

                // add the entity into the module's domain model
                this.module.DomainModel.AddEntity(_newEntity);

                // The entity is added only after all its attributes are built. An unsupported data
                // type therefore leaves no entity behind, though enumerations for earlier columns
                // are already placed.
                return _newEntity;
            }

            throw new MxSaveEntityException(MxExceptionConstants.EX_MESSAGE_003);
        }

        /// <summary>
        /// Create entity
        /// </summary>
        /// <param name="aEntityMappingDTO">The given entity mapping DTO</param>
        /// <param name="aModule">The given module</param>
        private IEntity CreateEntity(EntityMappingDto aEntityMappingDTO, IModule aModule)
        {
            var _entity = model.Create<IEntity>();
            // Entity and attribute names both pass through EntityUtils.PrefixReservedKeyword, so
            // the stored name can differ from the DTO's.
            _entity.Name = EntityUtils.PrefixReservedKeyword(aEntityMappingDTO.EntityName);
            // The location is computed before the entity is added, so it is checked only against
            // entities already in the domain model.
            _entity.Location = GetAvailableLocationForEntityInDomainModel(aModule.DomainModel);
            ((INoGeneralization)_entity.Generalization).Persistable = aEntityMappingDTO.IsPersistable;

            foreach (var _columnMetaDataDTO in aEntityMappingDTO.ColumnMetadata)
            {
                var _attribute = CreateAttribute(_columnMetaDataDTO);
                _entity.AddAttribute(_attribute);
            }

            return _entity;
        }

        /// <summary>
        /// Create attribute
        /// </summary>
        /// <param name="aColumnMetaDataDTO">The given column meta data DTO</param>
        private IAttribute CreateAttribute(ColumnMetadataDto aColumnMetaDataDTO)
        {
            var _attribute = model.Create<IAttribute>();
            _attribute.Name = EntityUtils.PrefixReservedKeyword(aColumnMetaDataDTO.AttributeName);
            _attribute.Type = this.SetAttributeType(aColumnMetaDataDTO);

            return _attribute;
        }

        /// <summary>
        /// Set attribute type
        /// </summary>
        /// <param name="aColumnMetaDataDTO">The given column meta data DTO</param>
        /// <exception cref="MxSaveEntityException"></exception>
        private IAttributeType SetAttributeType(ColumnMetadataDto aColumnMetaDataDTO)
        {
            IAttributeType _attributeType;

            // Most cases match AttributeTypeEnum member names through nameof. Date-time and hashed
            // string instead match the literal labels "Date and Time" and "Hashed string". Any
            // other text, null included, reaches default and throws EX_MESSAGE_013.
            switch (aColumnMetaDataDTO.DataType)
            {
                case nameof(AttributeTypeEnum.AutoNumber):
                    _attributeType = this.model.Create<IAutoNumberAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.Binary):
                    _attributeType = this.model.Create<IBinaryAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.String):
                    // A ColumnSize of -1 becomes length 0; any other value is copied, so 200 stays
                    // 200.
                    _attributeType = this.model.Create<IStringAttributeType>();

                    ((IStringAttributeType)_attributeType).Length = aColumnMetaDataDTO.ColumnSize == -1 ?
                        0 : aColumnMetaDataDTO.ColumnSize;

                    break;
                case "Date and Time":
                    _attributeType = this.model.Create<IDateTimeAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.Boolean):
                    _attributeType = this.model.Create<IBooleanAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.Decimal):
                    _attributeType = this.model.Create<IDecimalAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.Enumeration):
                    // The enumeration's name is derived from the attribute name through
                    // CheckDuplicateAndResolveSharedDocName, not taken as is.
                    var resolvedEnumName = EntityUtils.CheckDuplicateAndResolveSharedDocName(aColumnMetaDataDTO.AttributeName);
                    var _enumeration = model.Create<IEnumeration>();
                    _enumeration.Name = resolvedEnumName;
                    var _enumValues = aColumnMetaDataDTO.EnumerationValues;

                    if (_enumValues != null)
                    {
                        foreach (var _enumValueDTO in _enumValues)
                        {
                            var _text = model.Create<IText>();
                            // Each value gets a new text holding only an en_US translation of its
                            // caption, and keeps the DTO's Name as its value name.
                            _text.AddOrUpdateTranslation("en_US", _enumValueDTO.Caption);

                            var _enumerationValue = model.Create<IEnumerationValue>();
                            _enumerationValue.Caption = _text;
                            _enumerationValue.Name = _enumValueDTO.Name;
                            _enumeration.AddValue(_enumerationValue);
                        }
                    }
                    var document = dataImporterDocument.Container as IFolderBase;

                    if (document != null)
                    {
                        document.AddDocument(_enumeration);
                    }
                    else
                    {
                        module.AddDocument(_enumeration);
                    }

                    var enumerationAttribute = model.Create<IEnumerationAttributeType>();
                    // The qualified name is read only after the enumeration has been added to its
                    // folder or module.
                    enumerationAttribute.Enumeration = _enumeration.QualifiedName;
                    _attributeType = enumerationAttribute;

                    break;
                case nameof(AttributeTypeEnum.Integer):
                    _attributeType = this.model.Create<IIntegerAttributeType>();
                    break;
                case nameof(AttributeTypeEnum.Long):
                    _attributeType = this.model.Create<ILongAttributeType>();
                    break;
                case "Hashed string":
                    _attributeType = this.model.Create<IHashedStringAttributeType>();
                    break;
                default:
                    throw new MxSaveEntityException(MxExceptionConstants.EX_MESSAGE_013);
            }

            return _attributeType;
        }

        /// <summary>
        /// Get available location for entity in domain model
        /// </summary>
        /// <param name="aDomainModel">The given domain model</param>
        private static Location GetAvailableLocationForEntityInDomainModel(IDomainModel aDomainModel)
        {
            var existEntityLocations = aDomainModel.GetEntities().Select(i => i.Location).ToList();

            // A domain model with no entities gets (100, 100), not the grid's first slot (0, 0).
            if (aDomainModel.GetEntities().Count == 0)
            {
                return new Location(100, 100);
            }

            var additionalX = 0;
            var xYLocation = 0;

            // Candidates lie on diagonals. With additionalX 0 the loop tries (0,0), (100,100),
            // (200,200) and (300,300); additionalX 100 tries (100,0) through (400,300), and 200
            // tries (200,0) through (500,300), twelve in all. A candidate is taken when no entity
            // is closer than 10 units to it on both axes.
            while (additionalX <= 250)
            {
                var isLocationUsed = existEntityLocations.Any(i => System.Math.Abs(i.X - (xYLocation + additionalX)) < 10 && System.Math.Abs(i.Y - xYLocation) < 10);

                if (!isLocationUsed)
                {
                    return new Location(xYLocation + additionalX, xYLocation);
                }

                if (xYLocation >= 250)
                {
                    additionalX += 100;
                    xYLocation = 0;
                }
                else
                {
                    xYLocation += 100;
                }
            }

            // When all twelve candidates are taken, the entity is placed at (0, 0) even if another
            // entity is already there.
            return new Location(0, 0);
        }
    }
}
