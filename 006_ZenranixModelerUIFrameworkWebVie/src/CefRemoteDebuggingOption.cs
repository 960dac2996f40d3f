/*
 * Declares the hidden cef-remote-debugging flag, which takes no value. When CefInitializer finds
 * it specified, it sets the CEF remote debugging port to 8910 before CEF is initialized.
 */
namespace Zenranix.Modeler.UIFramework.WebView {

    [Utility.ServiceAttribute]
    internal class CefRemoteDebuggingOption : Modeler.Utility.CommandLine.IOptionDefinition
    {
        public string Name
        {
            get
            {
                return "cef-remote-debugging";
            }
        }
        public string Description
        {
            get
            {
                return "Enable CEF remote debugging on port 8910.";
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
                return true;
            }
        }
    }
}
