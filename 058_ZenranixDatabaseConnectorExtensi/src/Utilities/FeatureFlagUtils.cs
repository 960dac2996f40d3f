/*
 * Reads process-level switches: a command-line flag that turns on the React UI, and an environment
 * variable that opens developer tools for a web view.
 */
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using System;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    class FeatureFlagUtils
    {
        private const string EDC_DEV_TOOLS = "EDCDEVTOOLS";
        private const string FEATURE_FLAG_ENABLE_REACT_UI = "--enable-dbc-react-ui";

        private FeatureFlagUtils()
        {
        }

        public static bool isReactUIEnabled()
        {
            // Any command-line argument equal to the flag, ignoring case, enables the React UI;
            // all other arguments are ignored.
            return Environment.GetCommandLineArgs().FirstOrDefault(obj => obj.Equals(FEATURE_FLAG_ENABLE_REACT_UI, StringComparison.OrdinalIgnoreCase)) != null;
        }

        public static void openDevTools(IWebView aWebView)
        {
            // Any non-empty value of the variable is enough. The view is reloaded before the
            // developer tools are shown.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(EDC_DEV_TOOLS)))
            {
                aWebView.Reload(false);
                aWebView.ShowDevTools();
            }
        }
    }
}
