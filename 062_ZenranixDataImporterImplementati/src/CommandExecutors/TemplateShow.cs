/*
 * Opens the editor for a data importer template whose qualified name is the constructor string,
 * and reports the outcome as a JSON response. OpenSelectedTemplate resolves the name against the
 * current model and asks the docking window service to open the template. On success it sets
 * Message to the TemplateShow command name. A blank name, a name that resolves to null, or any
 * other exception gives a failure response titled EX_MESSAGE_018 with empty Data, and the error is
 * logged.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class TemplateShow : ICommandExecutor
    {
        private readonly string jsonString;

        private TemplateShow()
        {
        }

        public TemplateShow(string jsonString)
        {
            this.jsonString = jsonString;
        }

        /// <summary>
        /// The args are ignored; only the stored name decides which template opens.
        /// </summary>
        public string Execute(params object[] args)
        {
            return TemplateShow.OpenSelectedTemplate(jsonString);
        }

        public static string OpenSelectedTemplate(string jsonString)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // Blank and unresolved names both throw EX_MESSAGE_017 into the catch below.
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_017);
                }

                ITemplate selectedDataImporterDoc = ExtensionState.GetInstance.Model.ToQualifiedName<ITemplate>(jsonString).Resolve();
                if (selectedDataImporterDoc == null)
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_017);
                }

                StudioProUiServices.DockingWindowService.TryOpenEditor(selectedDataImporterDoc, null);

                response.IsSuccess = true;

                response.Message = CommandCode.TemplateShow.ToString();
            }
            catch (Exception ex)
            {
                var customEx = new CommandExecutionException(ex.Message, ex);

                response.IsSuccess = false;
                response.Message = customEx.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_018;

                response.Data = string.Empty;
                LogService.Error(MxExceptionConstants.EX_MESSAGE_018, customEx, "OpenSelectedTemplate");
            }

            return Utils.JsonUtils.GetJson(response);
        }
    }
}
