/*
 * Creates a new template document from the JSON message in the folder passed as the third
 * argument. The steps run in order: check the arguments, deserialise the TemplateDto, validate the
 * name, reject a duplicate, create and add the template inside one model transaction, then close
 * the creating modal if it is the second argument. Every outcome is returned as JSON except a null
 * or empty argument list, which throws before the try.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.DataImporter.Implementations.Validations;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Creates the template chosen in the new-document modal: the message is a template with its
    /// TemplateName (the document name) and UseAsMappingSource (the chosen flow). On success the
    /// modal closes and hands the new template to the caller.
    /// </summary>
    internal class DocumentCreator : ICommandExecutor
    {
        private readonly string jsonString;

        private DocumentCreator()
        {
        }

        public DocumentCreator(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            // This check is outside the try, so a null or empty args throws MxException to the
            // caller instead of becoming a JSON failure.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }

            var response = new PostMessageCommandResponse();
            try
            {
                // With fewer than three arguments, or with anything other than an IFolderBase in
                // args[2], the catch reports the failure as JSON.
                if (args.Length < 3 || args[2] is not IFolderBase folderBase)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_042);
                }

                // Enums in the message are read by name through JsonStringEnumConverter, which
                // also accepts numeric values by default.
                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                // Blank JSON and a literal JSON null both end as a null DTO and are rejected
                // below; malformed JSON throws a JsonException, which the catch reports.
                var templateDto = string.IsNullOrWhiteSpace(jsonString) ? null : JsonSerializer.Deserialize<TemplateDto>(jsonString, options);
                if (templateDto == null)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_008);
                }

                // The validation shows its own message box for a rejected name.
                if (!DocumentNameValidation.ValidDocumentName(templateDto.TemplateName))
                {
                    // Returned without a Title, unlike the failures built in the catch.
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_044;
                    return JsonUtils.GetJson(response);
                }

                var model = ExtensionState.GetInstance.Model;
                var module = ModelUtils.GetModuleFromFolderBase(folderBase);
                // A template with this name already found for the module stops creation before any
                // transaction starts, so the model is left unchanged.
                if (ModelUtils.GetDocumentOfType<ITemplate>(model, module, templateDto.TemplateName) != null)
                {
                    StudioProUiServices.MessageBoxService.ShowInformation(MxExceptionConstants.EX_MESSAGE_032);
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_032;
                    return JsonUtils.GetJson(response);
                }

                ITemplate template;
                // Creating, naming, flagging and adding the template share one transaction; if a
                // step throws, Commit is not reached and the transaction is disposed uncommitted.
                using (ITransaction transaction = model.StartTransaction("Transaction Create Document started"))
                {
                    template = model.Create<ITemplate>();
                    template.Name = templateDto.TemplateName;
                    template.UseAsMappingSource = templateDto.UseAsMappingSource;
                    folderBase.AddDocument(template);
                    transaction.Commit();
                }

                // args[1] is optional: when it is not a CreateDocumentModal the template is still
                // created and only the dialog step is skipped. CreatedDocument is set before
                // CloseDialog so the modal holds the new template once it closes.
                if (args[1] is CreateDocumentModal modal)
                {
                    modal.CreatedDocument = template;
                    StudioProUiServices.DialogService.CloseDialog(modal);
                }

                response.IsSuccess = true;
                response.Message = CommandCode.DocumentCreator.ToString();
                // Data holds the new template's name as assigned from the DTO.
                response.Data = template.Name;
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_035;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
