/*
 * Reports the feature flags given to the running process. It collects every command-line argument
 * that starts with two dashes and joins them with "||" into the response Data. Execute takes no
 * input from its arguments. On any exception the response is marked failed and Data is set to an
 * empty string.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Utils;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class GetFeatureFlags : ICommandExecutor
    {
        private readonly string jsonString;
        private GetFeatureFlags() { }
        public GetFeatureFlags(string jsonString)
        {
            this.jsonString = jsonString;
        }
        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // Matching arguments keep their order; for the arguments app, --a, -b, --c the
                // Data becomes "--a||--c". With no match, Join gives an empty string.
                string[] flags = Environment.GetCommandLineArgs().Where(arg => arg.StartsWith("--")).ToArray();
                // Message carries the name of the command code rather than descriptive text.
                response.Message = CommandCode.GetFeatureFlags.ToString();
                response.IsSuccess = true;
                response.Data = string.Join("||", flags);
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_043;
                response.Data = string.Empty;
            }
            return JsonUtils.GetJson(response);
        }
    }
}
