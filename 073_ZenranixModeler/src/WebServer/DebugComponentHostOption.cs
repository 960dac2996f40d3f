/*
 * Declares a hidden command-line flag, "debug-component-host", that takes no value; the [Service]
 * attribute marks it.
 */
namespace Zenranix.Modeler.WebServer
{
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.CommandLine;

    [Service]
    public class DebugComponentHostOption : IOptionDefinition
    {
        public string Name => "debug-component-host";
        public string Description => "Enable debug logging in component host";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
