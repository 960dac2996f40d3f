/*
 * Renames one element in the current data importer element tree by setting its ExposedName. The
 * element's path and the new name come from a JSON payload given to the constructor. Execute
 * requires a non-empty argument list and returns null when there is no payload. Otherwise the
 * private method validates the name, finds the child with that path and writes the new name inside
 * a committed model transaction.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class UpdateDataImporterElement : ICommandExecutor
    {
        private readonly string JsonString;

        private UpdateDataImporterElement()
        {
        }

        public UpdateDataImporterElement(string message)
        {
            JsonString = message;
        }

        public string Execute(params object[] args)
        {
            // Thrown outside any try, so callers get an MxException instead of a JSON response.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }

            if (JsonString != null)
            {
                return UpdateCustomNameInDataImporterElement();
            }

            return null;
        }

        private string UpdateCustomNameInDataImporterElement()
        {
            var response = new PostMessageCommandResponse();

            try
            {
                // The payload must be a JSON object with "customName" and "customPath"; malformed
                // JSON or a root that is not an object throws and is caught below, giving a
                // response titled EX_MESSAGE_TITLE_006.
                var args = JsonNode.Parse(JsonString).AsObject();

                JsonNode customName = args["customName"];
                JsonNode customPath = args["customPath"];

                if (customName == null || string.IsNullOrEmpty(customName.ToString()))
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_046);
                }

                // An invalid name raises no exception: the user sees the validator's message, and
                // the response carries only IsSuccess false, with no title or message.
                var validationResult = NameValidationService.IsNameValid(customName.ToString());

                if (!validationResult.IsValid)
                {
                    StudioProUiServices.MessageBoxService.ShowInformation(validationResult.ErrorMessage);

                    response.IsSuccess = false;

                    return JsonUtils.GetJson(response);
                }

                // Only direct children of the first child of DataImporterElement are searched. A
                // missing customPath makes ToString throw inside the filter, and no match makes
                // the [0] index below throw; both end as failure responses.
                var validatedObjects = ExtensionState.GetInstance.DataImporterElement.
                GetChildren()[0]
                .GetChildren()
                .Where(child => child.Path == customPath.ToString()).ToList();

                if (validatedObjects.Count > 1)
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_045);
                }

                using (ITransaction transaction = ExtensionState.GetInstance.Model.StartTransaction("Transaction Update Data Importer Element started"))
                {
                    validatedObjects[0].ExposedName = customName.ToString();

                    transaction.Commit();

                    response.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                var customEx = new CommandExecutionException(ex.Message, ex);

                response.IsSuccess = false;
                response.Title = MxExceptionConstants.EX_MESSAGE_TITLE_006;
                response.Message = customEx.Message;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
