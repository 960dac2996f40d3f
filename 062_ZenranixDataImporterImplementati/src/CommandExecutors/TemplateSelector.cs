/*
 * Opens Studio Pro's document selector for data importer templates and returns the chosen
 * template's contents as a JSON response. The template named by the constructor string is selected
 * in advance. Only the asynchronous path works: ExecuteAsync awaits the dialog, while Execute
 * throws NotSupportedException. The dialog is scoped to one module and can create a template
 * through CreateDocument's modal; GetTemplateJson reads the chosen document through
 * MxReadDocument.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class TemplateSelector : IAsyncCommandExecutor
    {
        private readonly string jsonString;

        private TemplateSelector()
        {
        }

        public TemplateSelector(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public Task<string> ExecuteAsync(params object[] args)
        {
            return this.ShowTemplateSelectorWindow();
        }

        public async Task<string> ShowTemplateSelectorWindow()
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // Picks the first module not from the App Store and falls back to the first module
                // overall. The fallback argument is evaluated before the search, so the first
                // module is always indexed.
                IModule Module = ExtensionState.GetInstance.Model.Root.GetModules().FirstOrDefault(m => !m.FromAppStore, ExtensionState.GetInstance.Model.Root.GetModules()[0]);

                ITemplate selectedDataImporterDoc = null;
                // A blank string means nothing is selected in advance; otherwise the string is
                // resolved as a qualified template name.
                if (!string.IsNullOrWhiteSpace(this.jsonString))
                {
                    selectedDataImporterDoc = ExtensionState.GetInstance.Model.ToQualifiedName<ITemplate>(jsonString).Resolve();
                }

                var selectDialogOptions = new DocumentSelectorDialogOptions<ITemplate>(Module, selectedDataImporterDoc);

                selectDialogOptions.CreateElement = folderbase => CreateDocument.ShowAddDocumentModal(folderbase, ExtensionState.GetInstance.Model);

                var selection = await StudioProUiServices.SelectorDialogService.SelectDocumentAsync<ITemplate>(selectDialogOptions);

                // A chosen document gives success with its JSON in Data. Confirming with nothing
                // chosen gives success with no Data. Cancelling gives failure with EX_MESSAGE_019
                // in Data. All three set Message to the TemplateSelector command name.
                if (!selection.IsCanceled && selection.Selection != null)
                {
                    string templateJson = GetTemplateJson(selection.Selection);

                    response.IsSuccess = true;
                    response.Data = templateJson;
                    response.Message = CommandCode.TemplateSelector.ToString();
                }
                else if (!selection.IsCanceled && selection.Selection == null)
                {
                    response.IsSuccess = true;
                    response.Message = CommandCode.TemplateSelector.ToString();
                }
                else
                {
                    response.IsSuccess = false;
                    response.Data = MxExceptionConstants.EX_MESSAGE_019;
                    response.Message = CommandCode.TemplateSelector.ToString();
                }
            }
            catch (Exception ex)
            {
                var customEx = new CommandExecutionException(ex.Message, ex);

                response.IsSuccess = false;
                response.Title = MxExceptionConstants.EX_MESSAGE_TITLE_003;
                response.Message = customEx.Message;

                // Besides the failure response, an error box shows the exception's stack trace.
                StudioProUiServices.MessageBoxService.ShowError(MxExceptionConstants.EX_MESSAGE_031, ex.StackTrace);
            }

            return JsonUtils.GetJson(response);
        }

        public static string GetTemplateJson(ITemplate dataImporterDocument)
        {
            if (dataImporterDocument == null)
            {
                return string.Empty;
            }

            var readDocument = new MxReadDocument(dataImporterDocument);
            // The ?? turns a null serialization into an empty string, matching the result for a
            // null document.
            return JsonUtils.GetJson(readDocument.ReadDocument(false)) ?? "";
        }

        public string Execute(params object[] args)
        {
            throw new NotSupportedException();
        }
    }
}
