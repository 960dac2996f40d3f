/*
 * Turns a stored import template into a TemplateDto. It copies the file and name fields, sets the
 * file type, and builds one entity mapping for each Excel sheet, or a single one for CSV. Each
 * mapping then goes through UpdateEntityMapping. When the template is a mapping source, that
 * method attaches the root element. Otherwise it fills in the entity name and column metadata
 * through SetEntityMetaData, which flags deleted entities and attributes. Any exception is logged,
 * and the whole read then returns null.
 */
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Enums;
using Zenranix.DataImporter.Implementations.Model;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.Documents
{
    public class MxReadDocument
    {
        private readonly ITemplate DataImporterDocument;
        public MxReadDocument(ITemplate aDataImporterDocument)
        {
            this.DataImporterDocument = aDataImporterDocument;
        }

        /// <summary>
        /// isFullyQualifiedName switches the entity and attribute names in the result to their full
        /// names. The entity lookup for deletion still uses the short name.
        /// </summary>
        public TemplateDto ReadDocument(bool isFullyQualifiedName = false)
        {
            try
            {
                // A null template returns null without logging.
                if (DataImporterDocument == null)
                {
                    return null;
                }

                var templateDTO = new TemplateDto
                {
                    FileName = DataImporterDocument.FileName,
                    TemplateName = DataImporterDocument.QualifiedName.FullName,
                    UseAsMappingSource = DataImporterDocument.UseAsMappingSource
                };

                // Contents that are neither Excel nor CSV return a DTO with no file type set and
                // no entity mappings.
                if (DataImporterDocument.Contents is IExcelTemplateContents excelContents)
                {
                    templateDTO.FileType = FileTypeSupported.EXCEL;

                    foreach (var sheet in excelContents.GetSheets())
                    {
                        var entityMappingDTO = new EntityMappingDto
                        {
                            ExcelMapping = new ExcelMappingDto
                            {
                                ExcelSheetName = (sheet.Reference as INameReference).ReferencedName,
                                HeaderRowNo = sheet.HeaderRowStartsAt,
                                ReadDataFrom = sheet.DataRowStartsAt
                            }
                        };

                        // Update Data Mapping Presentation
                        UpdateEntityMapping(isFullyQualifiedName, templateDTO, entityMappingDTO, sheet);
                    }
                }
                else if (DataImporterDocument.Contents is ICSVTemplateContents csvContents)
                {
                    templateDTO.FileType = FileTypeSupported.CSV;
                    var entityMappingDTO = new EntityMappingDto
                    {
                        CsvMapping = new CsvMappingDto
                        {
                            Delimiter = csvContents.Sheet.Delimiter,
                            QuoteCharacter = csvContents.Sheet.QuoteChar,
                            EscapeCharacter = csvContents.Sheet.EscapeChar,
                            AddHeaderRow = csvContents.Sheet.HeaderIncluded
                        }
                    };
                    UpdateEntityMapping(isFullyQualifiedName, templateDTO, entityMappingDTO);
                }

                return templateDTO;

            }
            catch (Exception e)
            {
                StudioProServices.LogService.Error("Error while reading template document", e);
                return null;
            }
        }

        private void UpdateEntityMapping(bool isFullyQualifiedName, TemplateDto templateDTO, EntityMappingDto entityMappingDTO, IExcelSheet sheet = null)
        {
            //if use as mapping source is checked then ignore setting entities attributes
            if (templateDTO.UseAsMappingSource)
            {
                // For Excel, the root element is always taken from the first sheet, so every sheet
                // in the loop gets an element built from the same root. Indexing is safe here
                // because this runs only inside the sheet loop.
                var rootElement = (DataImporterDocument.Contents as IExcelTemplateContents)?.GetSheets()[0].ExcelRootElement
                               ?? (DataImporterDocument.Contents as ICSVTemplateContents)?.Sheet.CsvRootElement;
                // When no root element exists, the mapping is not added to EntityMetaData at all.
                if (rootElement != null)
                {
                    var dataImporterElementDTO = new DataImporterElementDTO(rootElement);
                    entityMappingDTO.DataImporterElement = dataImporterElementDTO;

                    templateDTO.EntityMetaData.Add(entityMappingDTO);
                }
                return;
            }

            if (DataImporterDocument.Contents is IExcelTemplateContents)
            {
                // The Excel path always passes its sheet, so sheet is not null here.
                entityMappingDTO.EntityName = isFullyQualifiedName ? sheet.Entity.FullName : sheet.Entity.Name;
                SetEntityMetaData(isFullyQualifiedName,templateDTO, sheet.Entity.Name,sheet.GetColumnAttributeMappings(), entityMappingDTO);

            }
            else if (DataImporterDocument.Contents is ICSVTemplateContents csvSheet)
            {
                entityMappingDTO.EntityName = isFullyQualifiedName ? csvSheet.Sheet.Entity.FullName : csvSheet.Sheet.Entity.Name;
                SetEntityMetaData(isFullyQualifiedName,templateDTO, csvSheet.Sheet.Entity.Name, csvSheet.Sheet.GetColumnAttributeMappings(), entityMappingDTO);
            }
        }
        private void SetEntityMetaData(bool isFullyQualifiedName, TemplateDto templateDTO,string entityName, IReadOnlyList<IColumnAttributeMapping> columnAttributeList, EntityMappingDto entityMappingDTO)
        {
            //check if entity is deleted
            var entityPresent = Utils.EntityUtils.GetEntity(entityName, DataImporterDocument);

            if (entityPresent == null)
            {
                entityMappingDTO.IsEntityDeleted = true;
            }

            if (columnAttributeList != null)
            {

                var columnMetadataList = new List<ColumnMetadataDto>();

                // IsPersistable is set to false only when a column mapping list exists.
                entityMappingDTO.IsPersistable = false;

                foreach (var columnAttribute in columnAttributeList)
                {
                    var columnMetadataDTO = new ColumnMetadataDto
                    {
                        OriginalName = (columnAttribute.Reference as INameReference).ReferencedName,
                        AttributeName = columnAttribute.Attribute.Name,
                        ColumnSize = -1
                    };
                    if (isFullyQualifiedName)
                    {
                        columnMetadataDTO.AttributeName = columnAttribute.Attribute.FullName;
                    }

                    // An attribute that cannot be resolved marks the column as deleted and leaves
                    // its DataType unset.
                    var attribute = columnAttribute.Attribute.Resolve();
                    if (attribute == null)
                    {
                        columnMetadataDTO.IsColumnDeleted = true;
                    }
                    else
                    {
                        columnMetadataDTO.DataType = EntityUtils.GetAttributeDataType(attribute.Type.ToString());
                        if (columnMetadataDTO.DataType == "String")
                        {
                            columnMetadataDTO.ColumnSize = 0;
                        }
                    }

                    columnMetadataList.Add(columnMetadataDTO);
                }
                entityMappingDTO.ColumnMetadata = columnMetadataList;
            }

            // The mapping is added even when there is no column list, in which case ColumnMetadata
            // is left unset.
            templateDTO.EntityMetaData.Add(entityMappingDTO);
        }
    }
}
