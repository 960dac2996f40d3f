/*
 * Answers the page's theme query by reading the Studio Pro configuration's theme and returning a
 * successful JSON response whose Message is the command code's name and whose Data is the
 * lowercase flag.
 */
using System;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Tells the page whether Studio Pro uses the dark theme: Data is "true" or "false".
    /// </summary>
    internal class CheckDarkTheme : ICommandExecutor
    {
        private readonly string jsonString;

        private CheckDarkTheme()
        {
        }

        public CheckDarkTheme(string jsonString)
        {
            this.jsonString = jsonString;
        }

        /// <summary>
        /// The arguments are ignored and nothing is caught here, so an exception while reading the
        /// configuration reaches the caller instead of becoming a JSON failure.
        /// </summary>
        public string Execute(params object[] args)
        {
            // Any theme other than Dark gives false; bool.ToString gives "True", which is lowered
            // to "true".
            var isDarkTheme = StudioProServices.ConfigurationService.Configuration.Theme == ThemeSupport.Dark;
            var response = new PostMessageCommandResponse
            {
                IsSuccess = true,
                Message = CommandCode.CheckDarkTheme.ToString(),
                Data = isDarkTheme.ToString().ToLowerInvariant()
            };
            return JsonUtils.GetJson(response);
        }
    }
}
