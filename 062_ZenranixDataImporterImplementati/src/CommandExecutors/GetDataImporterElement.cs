/*
 * Builds a data importer element from a structure description that the web page sends as JSON, and
 * returns details of that element. The constructor stores the message. Execute requires a
 * non-empty args array and then, if a message was given, CreateDataImporterElement parses it.
 * DataImporterElementService then creates the element in the current model, and the element is
 * stored in the shared ExtensionState so other code reading that state can reach it.
 * DataImporterElementDTO then describes the element, and its error and warning text decide the
 * success flag.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    public class GetDataImporterElement : ICommandExecutor
    {
        private readonly string JsonString;
        private GetDataImporterElement() { }
        public GetDataImporterElement(string message)
        {
            JsonString = message;
        }
        public string Execute(params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }
            if (JsonString != null)
            {
                return CreateDataImporterElement();
            }
            // With no message stored, null is returned instead of a serialized response.
            return null;
        }
        private string CreateDataImporterElement()
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // Parse throws on malformed text, and AsObject throws if the top-level value is
                // not an object; both end in the catch below. A missing structureData or rootName
                // key yields null, so the calls on those values further down throw as well.
                JsonObject json = JsonNode.Parse(JsonString).AsObject();

                JsonNode structureData = json["structureData"];
                JsonNode rootName = json["rootName"];

                // The structure is passed as JSON text, the root name as the name the page sent.
                IDataImporterElement dataImporterElement = DataImporterElementService.CreateDataImporterElement(ExtensionState.GetInstance.Model, structureData.ToJsonString(null), rootName.GetValue<string>());
                // The element is kept in ExtensionState before its messages are checked, so it
                // stays stored even when the response reports failure.
                ExtensionState.GetInstance.DataImporterElement = dataImporterElement;
                DataImporterElementDTO dataImporterElementDTO = new(dataImporterElement);
                response.Data = JsonUtils.GetJson(dataImporterElementDTO);
                // Any error or warning text counts as failure; for example, a DTO with only a
                // warning still sets IsSuccess to false, although Data is already filled in.
                if (!string.IsNullOrEmpty(dataImporterElementDTO.ErrorMessage) || !string.IsNullOrEmpty(dataImporterElementDTO.WarningMessage))
                {
                    response.IsSuccess = false;
                }
                else
                {
                    response.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Title = MxExceptionConstants.EX_MESSAGE_TITLE_004;
                response.Message = commandExecutionException.Message;
            }
            return JsonUtils.GetJson(response);
        }
    }
}
