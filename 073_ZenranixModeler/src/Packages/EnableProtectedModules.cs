/*
 * Hidden command-line flag, taking no value, whose presence lets the module exporter UI produce
 * protected packages.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class EnableProtectedModules : IOptionDefinition
    {
        public string Name => "enable-protected-modules";
        public string Description => "Enable exporting and loading protected modules.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
