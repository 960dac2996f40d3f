/*
 * Declares a command-line option, registered as a service, named enable-chrome-dev-tools; it takes
 * no value and is listed, not hidden.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.UIFramework
{
    [Service]
    public class ChromeDevToolsOption : IOptionDefinition
    {
        public string Name { get; } = "enable-chrome-dev-tools";
        public string Description { get; } = "Enable F12 to open Chrome dev tools in the sign-in dialog.";
        public bool TakesValue { get; } = false;
        public bool IsHidden { get; } = false;
    }
}
