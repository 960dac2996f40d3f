/*
 * Declares the hidden cef-log-level command-line option, which takes a value. CefInitializer reads
 * that value and parses it into a CEF LogSeverity; the description lists the accepted names. When
 * the option is absent, CEF logging stays disabled.
 */
namespace Zenranix.Modeler.UIFramework.WebView {

    [Utility.ServiceAttribute]
    internal class CefLogLevelOption : Modeler.Utility.CommandLine.IOptionDefinition
    {
        public string Name
        {
            get
            {
                return "cef-log-level";
            }
        }
        public string Description
        {
            get
            {
                return "CEF log level: Default|Verbose|Info|Warning|Error|Disable";
            }
        }
        public bool TakesValue
        {
            get
            {
                return true;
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
