/*
 * Creates a new entity in the template's module from a JSON entity definition and records the
 * column mapping in the template. It replies with the template as read back from the model.
 * Execute checks its argument, deserializes the JSON kept from construction, and runs both saves
 * inside one model transaction. Any failure after the argument-count check becomes a reply with
 * IsSuccess false instead of an exception.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.DataImporter.ExtensionsUtils;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Creates the entity of a template's first sheet in the template's module and saves the
    /// column mapping into the template, in one transaction. The reply carries the saved template.
    /// </summary>
    internal class EntityCreator : ICommandExecutor
    {
        private readonly string jsonString;

        private EntityCreator()
        {
        }

        public EntityCreator(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            // This check is outside the try, so a null or empty argument list is thrown to the
            // caller rather than turned into an error reply.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }

            var response = new PostMessageCommandResponse();
            // Declared before the try so the catch can return it. It is still null if the failure
            // came before or during deserialization.
            TemplateDto templateDto = null;
            try
            {
                if (args[0] is not ITemplate template)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_012);
                }

                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                // Blank or whitespace-only JSON is treated like a JSON null and fails with
                // EX_MESSAGE_008.
                templateDto = string.IsNullOrWhiteSpace(jsonString) ? null : JsonSerializer.Deserialize<TemplateDto>(jsonString, options);
                if (templateDto == null)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_008);
                }

                if (templateDto.EntityMetaData == null || templateDto.EntityMetaData.Count == 0)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_009);
                }

                var model = ExtensionState.GetInstance.Model;
                var module = ModelUtils.FindModuleForDocument(template);
                using (ITransaction transaction = model.StartTransaction("Transaction Create Entity started"))
                {
                    // Only the first entity mapping is created; any later entries in
                    // EntityMetaData are ignored.
                    var entity = new MxSaveEntity(model, module, template).SaveEntityIntoDomainModel(templateDto.EntityMetaData.First());
                    new SaveDocument(template, templateDto).SaveDocumentAfterCreation(entity);
                    // Reached only when both saves return. An exception skips Commit and leaves
                    // the using block, which disposes the transaction without committing it.
                    transaction.Commit();
                }

                response.IsSuccess = true;
                response.Message = CommandCode.EntityCreation.ToString();
                // The template is read back after the commit, so the reply shows what the model
                // now holds.
                response.Data = JsonUtils.GetJson(new MxReadDocument(template).ReadDocument(false));
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_014;
                // A taken entity name comes back flagged, so the page can ask for another one.
                response.Data = JsonUtils.GetJson(templateDto);
            }

            return JsonUtils.GetJson(response);
        }
    }
}
