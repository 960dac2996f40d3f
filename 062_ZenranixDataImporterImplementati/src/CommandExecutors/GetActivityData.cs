/*
 * Reads the mapping stored on an Excel import action and returns it as JSON to the web page that
 * asked for it. Execute checks that at least one argument came in, then GetProperties looks at the
 * first argument. When that argument is an IImportExcelDataAction, ReadImportExcelDataAction reads
 * its mapping and the result is serialized into the Data of a PostMessageCommandResponse. A first
 * argument of any other type, or an exception while reading, yields a failed response, so problems
 * at that stage come back as a serialized response.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.CustomActivity.Import;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class GetActivityData : ICommandExecutor
    {
        private readonly string jsonString;
        private GetActivityData() { }
        public GetActivityData(string jsonString)
        {
            this.jsonString = jsonString;
        }
        /// <summary>
        /// A null or empty argument array throws MxException before any response is built;
        /// otherwise the work and its error handling are left to GetProperties.
        /// </summary>
        public string Execute(params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_023);
            }
            return GetProperties(args);
        }
        /// <summary>
        /// Public and static, so it can be called without an instance; args must hold at least one
        /// element because args[0] is read directly.
        /// </summary>
        public static string GetProperties(object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                if (args[0] is IImportExcelDataAction importExcelDataAction)
                {
                    var importerZenranixService = new ReadImportExcelDataAction(importExcelDataAction);
                    var providerMapping = importerZenranixService.Read();

                    // The mapping is serialized on its own first, so Data carries a JSON string
                    // nested inside the JSON of the whole response.
                    var data = JsonUtils.GetJson(providerMapping);
                    response.IsSuccess = true;
                    response.Message = "Importer mapping properties retrieved successfully";
                    response.Data = data;
                }
                else
                {
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_022;
                    response.Title = MxExceptionConstants.EX_MESSAGE_022;
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped only to take its message and is not rethrown; the title
                // uses the same constant as the wrong-type case.
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_022;
            }
            return JsonUtils.GetJson(response);
        }
    }
}
