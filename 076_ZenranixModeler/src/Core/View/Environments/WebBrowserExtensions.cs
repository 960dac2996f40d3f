/*
 * Extension methods that sort WebBrowser values by operating system. One returns true for the
 * three Windows members, the other for the five macOS members, including a default macOS entry.
 * Any value not listed in a method's cases makes that method return false.
 */
namespace Zenranix.Modeler.Core.View.Environments
{
    public static class WebBrowserExtensions
    {
        public static bool IsWindowsBrowser(this WebBrowser browser)
        {
            switch (browser)
            {
                case WebBrowser.ChromeWindows:
                case WebBrowser.EdgeWindows:
                case WebBrowser.FirefoxWindows:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsMacOSBrowser(this WebBrowser browser)
        {
            switch (browser)
            {
                case WebBrowser.ChromeMacOS:
                case WebBrowser.EdgeMacOS:
                case WebBrowser.FirefoxMacOS:
                // Safari is listed only in the macOS set.
                case WebBrowser.SafariMacOS:
                case WebBrowser.DefaultMacOS:
                    return true;
                default:
                    return false;
            }
        }
    }
}
