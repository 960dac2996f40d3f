/*
 * Returns, as JSON, the scope variables of file document type that are available to an Excel
 * import action. Execute rejects a null or empty argument array, then GetFileVariables checks that
 * the first argument is an IImportExcelDataAction. It passes CalculateScopeVariables from that
 * action to CommonUtils for filtering and serializes the result into the response Data. A first
 * argument of another type gives a failed response, and an exception is logged and turned into a
 * failed response.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class GetScopeVariables : ICommandExecutor
    {
        private readonly string jsonString;
        private GetScopeVariables() { }
        public GetScopeVariables(string jsonString)
        {
            this.jsonString = jsonString;
        }
        public string Execute(params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_023);
            }
            return GetFileVariables(args);
        }

        /// <summary>
        /// Static and public so it can be called directly; args must hold at least one element
        /// because args[0] is read without a check.
        /// </summary>
        public static string GetFileVariables(object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                if (args[0] is IImportExcelDataAction importExcelDataAction)
                {
                    // The list is serialized separately, so Data holds JSON text inside the JSON
                    // response.
                    var data = JsonUtils.GetJson(CommonUtils.GetScopeVariableListOfTypeFileDocument(importExcelDataAction.CalculateScopeVariables));
                    response.IsSuccess = true;
                    response.Message = "Scope variables of file type retrieved successfully";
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
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_036;
                // Only the constant message is logged, not the exception; the exception's own text
                // goes back to the page in Message.
                LogService.Error(MxExceptionConstants.EX_MESSAGE_036);
            }
            return JsonUtils.GetJson(response);
        }
    }
}
