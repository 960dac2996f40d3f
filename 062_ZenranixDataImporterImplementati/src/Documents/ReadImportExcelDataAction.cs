/*
 * Copies an import action's file and output variable names into a DTO. It also embeds the action's
 * template as a JSON string built from MxReadDocument with short names, and on any exception it
 * logs and returns null.
 */
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.Documents
{
    public class ReadImportExcelDataAction
    {
        private readonly IImportExcelDataAction importExcelDataAction;
        public ReadImportExcelDataAction(IImportExcelDataAction importExcelDataAction)
        {
            this.importExcelDataAction = importExcelDataAction;
        }
        public ImportExcelDataActionDto Read()
        {
            try
            {
                // A null action returns null without logging.
                if (importExcelDataAction == null)
                {
                    return null;
                }
                var importExcelDataActionDto = new ImportExcelDataActionDto();
                importExcelDataActionDto.FileVariableName = importExcelDataAction.FileVariableName;
                importExcelDataActionDto.OutputVariableName = importExcelDataAction.OutputVariableName;
                // Without a template, the DTO's Template stays unset. A template that fails to
                // resolve reaches MxReadDocument as null, and ReadDocument then returns null.
                if (importExcelDataAction.Template != null)
                {
                    string json = JsonUtils.GetJson(new MxReadDocument(importExcelDataAction.Template.Resolve()).ReadDocument());
                    importExcelDataActionDto.Template = json;
                }

                return importExcelDataActionDto;
            }
            catch (Exception e)
            {
                StudioProServices.LogService.Error("Error while reading mapping properties", e);
                return null;
            }
        }
    }
}
