/*
 * Opens a URL in the default browser through Process.Start, optionally tagged with fixed campaign
 * query parameters, and turns a Win32Exception into an error dialog.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Zenranix.Modeler.Utility {

    public static class BrowserUtil {

        public static void OpenUrlWithModelerQuery(string url) {
            // The parameters are joined with '?', so the url is expected to have no query string
            // of its own.
            OpenUrl(url + "?utm_source=businessmodeler&utm_medium=software&utm_campaign=modeler");		
        }

        public static void OpenUrl(string url) {
            try {
                Process.Start(url);
            } catch (Win32Exception) {
                Dialogs.Error("Unable to open the following URL in your default browser:\r\n\r\n" + url);
            }
        }
    }
}
