/*
 * Looks up a URL by key in the BrowserLinks resources and hands it to the shell, which opens it
 * with the default handler.
 */
using System.Diagnostics;
using Zenranix.DatabaseConnector.Library.Properties;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class ProcessUtils
    {
        public static void OpenLinkInBrowser(string aURLKey)
        {
            var url = BrowserLinks.ResourceManager.GetString(aURLKey);
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true, FileName = url
            });
        }
    }
}
