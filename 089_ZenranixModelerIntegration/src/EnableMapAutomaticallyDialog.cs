/*
 * Declares a hidden command-line option, registered as a service, that takes no value and is
 * described as enabling a settings dialog for map automatically.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class EnableMapAutomaticallyDialog : IOptionDefinition
    {
        public string Name => "enable-map-automatically-dialog";
        public string Description => "Enable a settings dialog for map automatically.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
