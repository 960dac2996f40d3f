/*
 * Declares the visible enable-chrome-dev-tools flag. Each WebViewSpec checks it when constructed;
 * when it is present, dev tools open as soon as the browser initializes, and F12 opens them again.
 */
namespace Zenranix.Modeler.UIFramework.WebView {

    [Utility.ServiceAttribute]
    public class ChromeDevToolsOption : Modeler.Utility.CommandLine.IOptionDefinition
    {
        public string Name
        {
            get
            {
                return "enable-chrome-dev-tools";
            }
        }
        public string Description
        {
            get
            {
                return "Enable F12 to open Chrome dev tools in the sign-in dialog.";
            }
        }
        public bool TakesValue
        {
            get
            {
                return false;
            }
        }
        public bool IsHidden
        {
            get
            {
                return false;
            }
        }
    }
}
