/*
 * Saves the settings edited in the import activity's web dialog back onto the
 * IImportExcelDataAction in the model, then closes the dialog. Execute needs the action as its
 * first argument. SetActivityData reads an ImportExcelDataActionDto from the stored JSON and
 * renames the output variable through MicroflowService. It then writes the output variable name,
 * file variable name and template reference in one model transaction. After the commit, the dialog
 * passed as the second argument is closed. Success returns null, while a failure is logged and
 * returned as a failed response.
 */
using System;
using Zenranix.DataImporter.Implementations.CustomActivity.Import;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using static Zenranix.DataImporter.Implementations.Services.UI.StudioProUiServices;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class SaveActivityData : ICommandExecutor
    {
        private readonly string jsonString;
        private SaveActivityData() { }
        public SaveActivityData(string jsonString)
        {
            this.jsonString = jsonString;
        }
        /// <summary>
        /// A first argument that is not an import action saves nothing and returns null; args must
        /// contain at least one element.
        /// </summary>
        public string Execute(params object[] args)
        {
            if (args[0] is IImportExcelDataAction importExcelDataAction)
            {
                return JsonUtils.GetJson(SetActivityData(importExcelDataAction, jsonString, args));
            }
            return null;
        }
        public static PostMessageCommandResponse SetActivityData(IImportExcelDataAction importExcelDataAction, string jsonString, object[] args)
        {
            var response = new PostMessageCommandResponse();

            try
            {
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_021);
                }

                // A null result from GetImportExcelDataActionDTO is handled the same way as blank
                // input.
                ImportExcelDataActionDto importExcelDataActionDTO = JsonUtils.GetImportExcelDataActionDTO(jsonString) ?? throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_021);
                // The rename runs before, and outside, the transaction below; it uses the new name
                // from the DTO.
                UpdateActionVariableNameInActivity(importExcelDataAction, importExcelDataActionDTO.OutputVariableName);
                using (ITransaction transaction = ExtensionState.GetInstance.Model.StartTransaction("Transaction Save Activity started"))
                {
                    // The fields are written together inside the transaction so they are committed
                    // at once.
                    importExcelDataAction.OutputVariableName = importExcelDataActionDTO.OutputVariableName;
                    importExcelDataAction.FileVariableName = importExcelDataActionDTO.FileVariableName;

                    // An empty or missing template name clears the reference; otherwise the name
                    // is resolved to a qualified ITemplate reference in the current model.
                    if (!string.IsNullOrEmpty(importExcelDataActionDTO.Template))
                    {
                        importExcelDataAction.Template = ExtensionState.GetInstance.Model.ToQualifiedName<ITemplate>(importExcelDataActionDTO.Template);
                    }
                    else
                    {
                        importExcelDataAction.Template = null;
                    }
                    // The dialog is closed only after the commit, so an exception while saving
                    // skips the close and returns the error response instead.
                    transaction.Commit();
                    // A second argument of another type leaves the dialog open, but args must
                    // still have a second element for this check.
                    if (args[1] is ImportExcelDataActivityWebView importExcelDataActivityWebView)
                    {
                        DialogService.CloseDialog(importExcelDataActivityWebView);
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_020;
                // Unlike the response text, the log entry keeps the wrapped exception, so the
                // inner error stays available to whoever reads the log.
                LogService.Error(MxExceptionConstants.EX_MESSAGE_020, commandExecutionException);
            }
            return response;
        }
        /// <summary>
        /// The callback records the action's current output name, sets the new one and returns the
        /// old and new names as a tuple to MicroflowService.UpdateActionAfterRename.
        /// </summary>
        private static void UpdateActionVariableNameInActivity(IImportExcelDataAction importExcelDataAction, string aOutputVariable)
        {
            MicroflowService.UpdateActionAfterRename(ExtensionState.GetInstance.Model, importExcelDataAction, () =>
           {
               string originalVariableName = importExcelDataAction.OutputVariableName;
               importExcelDataAction.OutputVariableName = aOutputVariable;
               return (originalVariableName, aOutputVariable);
           });
        }
    }
}
