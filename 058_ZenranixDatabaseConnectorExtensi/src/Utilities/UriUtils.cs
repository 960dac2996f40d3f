/*
 * Builds web UI addresses from the extension's local web server base URL, and reads the name of
 * the current interface language.
 */
using Zenranix.DatabaseConnector.Services;
using static Zenranix.DatabaseConnector.Services.StudioProServices;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public class UriUtils
    {
        public static string GetStudioProLanguage() => ConfigurationService.Configuration.CurrentLanguage.Name;

        public static string GetReactWebUri(string routePath)
        {
            // The route path is appended directly after "web-react", so "/wizard" gives base +
            // "web-react/wizard". A null base URL leaves only the relative part.
            return ExtensionState.GetInstance.WebServerBaseUrl?.ToString() + "web-react" + routePath;
        }

        [System.Obsolete("This method is marked for removal when all web UI is moved to React.")]
        public static string GetOldWebUri(string aWebFile)
        {
            return ExtensionState.GetInstance.WebServerBaseUrl?.ToString() + aWebFile;
        }
    }
}
