/*
 * Opens a web address sent by the page in the system's default browser. The class implements the
 * asynchronous executor: ExecuteAsync passes the stored string to OpenUrlInSystemDefaultBrowser,
 * while the synchronous Execute throws NotSupportedException. The address must be an absolute http
 * or https URI, and it is started through the shell on a worker thread.
 */
using System.Diagnostics;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class OpenUrl : IAsyncCommandExecutor
    {
        private readonly string jsonString;
        private OpenUrl() { }
        public OpenUrl(string jsonString)
        {
            this.jsonString = jsonString;
        }
        public Task<string> ExecuteAsync(params object[] args)
        {

            return OpenUrlInSystemDefaultBrowser(jsonString);
        }
        public static async Task<string> OpenUrlInSystemDefaultBrowser(string url)
        {
            var response = new PostMessageCommandResponse();

            try
            {
                // Blank text fails here; text without a scheme fails the absolute check below, and
                // schemes such as file or mailto fail the scheme check.
                if (string.IsNullOrWhiteSpace(url))
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_033);

                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_033);

                // Process.Start runs on the thread pool, so the caller is not blocked while the
                // shell launches the browser.
                await Task.Run(() =>
                {
                    // UseShellExecute lets the operating system pick the program registered for
                    // the URI rather than treating it as an executable path.
                    var processInfo = new ProcessStartInfo
                    {
                        UseShellExecute = true,
                        FileName = uri.AbsoluteUri
                    };
                    Process.Start(processInfo);
                });

                // Success returns null rather than a response, so only failures send JSON back.
                return null;
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_034;
            }
            return JsonUtils.GetJson(response);
        }

        public string Execute(params object[] args)
        {
            throw new NotSupportedException();
        }
    }
}
