/*
 * Writes a TemplateDto edited in the web page back into a template model. Only the first entity
 * mapping is saved, dispatched by file type to the Excel or CSV handler. Each handler reuses the
 * existing contents of the matching type or creates new ones through ExtensionState's model. It
 * clears the old mappings or sheets and applies the settings. Then it either maps columns to the
 * given entity's attributes, or, with no entity, attaches ExtensionState's DataImporterElement as
 * the root. ExtensionState's Model must already be set, as the properties dialog does.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.Documents
{
    public class SaveDocument
    {
        public ITemplate DataImporterDocument { get; set; }
        public TemplateDto templateDTO { get; set; }
        public SaveDocument(ITemplate aDataImporterDocument, TemplateDto templateDTO)
        {
            this.DataImporterDocument = aDataImporterDocument;
            this.templateDTO = templateDTO;
        }

        public void SaveDocumentAfterCreation(IEntity entity = null)
        {

            // This replaces the DTO's template name with the document's own, so the write-back at
            // the end leaves the name unchanged.
            templateDTO.TemplateName = DataImporterDocument.TemplateName;
            // First() throws when EntityMetaData is empty. Any mappings after the first are
            // ignored.
            var entityMappingDTO = templateDTO.EntityMetaData.First();
            if (entity != null)
            {
                HandleTemplate(entityMappingDTO, entity);
            }
            else
            {
                HandleTemplate(entityMappingDTO);
            }
            DataImporterDocument.FileName = templateDTO.FileName;
            DataImporterDocument.TemplateName = templateDTO.TemplateName;
        }

        private void HandleCsvTemplate(EntityMappingDto entityMappingDTO, IEntity entity = null)
        {
            // If the existing contents are Excel, or there are none, new CSV contents are created
            // and then replace the old ones at the end.
            var csvTemplateContents = DataImporterDocument.Contents as ICSVTemplateContents ?? ExtensionState.GetInstance.Model.Create<ICSVTemplateContents>();

            // Delete existing Column Mapping
            if (csvTemplateContents.Sheet.GetColumnAttributeMappings() != null)
            {
                // Old column mappings are cleared so that a repeated save rebuilds the mappings
                // instead of adding to them.
                foreach (var entryInColumn in csvTemplateContents.Sheet.GetColumnAttributeMappings())
                {
                    csvTemplateContents.Sheet.RemoveColumnAttributeMapping(entryInColumn);
                }
            }

            csvTemplateContents.Sheet.Delimiter = entityMappingDTO.CsvMapping.Delimiter;
            csvTemplateContents.Sheet.QuoteChar = entityMappingDTO.CsvMapping.QuoteCharacter;
            csvTemplateContents.Sheet.HeaderIncluded = entityMappingDTO.CsvMapping.AddHeaderRow;
            csvTemplateContents.Sheet.EscapeChar = entityMappingDTO.CsvMapping.EscapeCharacter;

            // Each ColumnMetadata entry becomes one column-to-attribute mapping on the sheet.
            if (entity != null)
            {
                csvTemplateContents.Sheet.Entity = entity.QualifiedName;
                foreach (var columnMapping in entityMappingDTO.ColumnMetadata)
                {
                    var columnMappingReference = CreateColumnAttributeMapping(entity,
                        columnMapping.OriginalName, columnMapping.AttributeName);
                    csvTemplateContents.Sheet.AddColumnAttributeMapping(columnMappingReference);
                }
            }
            else
            {
                //If entity is null then we consider it as mapping variable
                csvTemplateContents.Sheet.Name = "csvSheet";
                // Without an entity, the sheet is bound to the shared root element rather than to
                // entity attributes.
                csvTemplateContents.Sheet.CsvRootElement = ExtensionState.GetInstance.DataImporterElement;
            }

            DataImporterDocument.Contents = csvTemplateContents;
        }
        private void HandleExcelTemplate(EntityMappingDto entityMappingDTO, IEntity entity = null)
        {
            // Same reuse-or-create rule as the CSV path, using Excel contents.
            var excelTemplateContents = DataImporterDocument.Contents as IExcelTemplateContents ?? ExtensionState.GetInstance.Model.Create<IExcelTemplateContents>();
            // All sheets are removed and exactly one new sheet is added, so a saved Excel template
            // always ends up with a single sheet.
            RemoveExistingSheets(excelTemplateContents);

            var sheet = ExtensionState.GetInstance.Model.Create<IExcelSheet>();
            var excelSheetName = ExtensionState.GetInstance.Model.Create<INameReference>();
            excelSheetName.ReferencedName = entityMappingDTO.ExcelMapping.ExcelSheetName;
            sheet.Reference = excelSheetName;
            sheet.HeaderRowStartsAt = entityMappingDTO.ExcelMapping.HeaderRowNo;
            sheet.DataRowStartsAt = entityMappingDTO.ExcelMapping.ReadDataFrom;

            if (entity != null)
            {
                sheet.Entity = entity.QualifiedName;
                foreach (var columnMapping in entityMappingDTO.ColumnMetadata)
                {
                    var columnMappingReference = CreateColumnAttributeMapping(entity,
                        columnMapping.OriginalName, columnMapping.AttributeName);
                    sheet.AddColumnAttributeMapping(columnMappingReference);
                }
            }
            else
            {
                // In the mapping-source case, the sheet is named after the Excel sheet it reads.
                sheet.Name = excelSheetName.ReferencedName;
                sheet.ExcelRootElement = ExtensionState.GetInstance.DataImporterElement;
            }

            excelTemplateContents.AddSheet(sheet);

            DataImporterDocument.Contents = excelTemplateContents;
        }

        private static IColumnAttributeMapping CreateColumnAttributeMapping(IEntity entity, string originalName, string attributeName)
        {
            var columnMapping = ExtensionState.GetInstance.Model.Create<IColumnAttributeMapping>();
            var columnReference = ExtensionState.GetInstance.Model.Create<INameReference>();
            columnReference.ReferencedName = originalName;
            columnMapping.Reference = columnReference;

            // Attribute names are matched ignoring case, so a column mapped to "customername"
            // finds an attribute named "CustomerName".
            var attribute = entity.GetAttributes().FirstOrDefault(e => e.Name.Equals(attributeName,StringComparison.OrdinalIgnoreCase), null);
            if (attribute == null)
            {
                // The exception propagates out of SaveDocumentAfterCreation. Changes already made
                // in place on existing contents are not undone here.
                throw new MxException(MxExceptionConstants.EX_MESSAGE_006);
            }
            columnMapping.Attribute = attribute.QualifiedName;
            return columnMapping;
        }

        private static void RemoveExistingSheets(IExcelTemplateContents excelTemplateContents)
        {
            foreach (var sheet in excelTemplateContents.GetSheets())
            {
                excelTemplateContents.RemoveSheet(sheet);
            }
        }

        /// <summary>
        /// Dispatches on the DTO's file type and passes the entity through unchanged.
        /// </summary>
        private void HandleTemplate(EntityMappingDto entityMappingDTO, IEntity entity = null)
        {
            switch (templateDTO.FileType)
            {
                case FileTypeSupported.EXCEL:
                    if (entity != null)
                    {
                        HandleExcelTemplate(entityMappingDTO, entity);
                    }
                    else
                    {
                        HandleExcelTemplate(entityMappingDTO);

                    }
                    break;
                case FileTypeSupported.CSV:
                    if (entity != null)
                    {
                        HandleCsvTemplate(entityMappingDTO, entity);
                    }
                    else
                    {
                        HandleCsvTemplate(entityMappingDTO);
                    }
                    break;
                default:
                    // An unset or unsupported file type aborts the save before any contents are
                    // touched.
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_005);
            };
        }
    }
}
