/*
 * Defines a hidden command-line switch, enable-rest, that takes no value. It is marked as a
 * service so the command-line handling can pick it up with the other option definitions.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class EnableRestOption : IOptionDefinition
    {
        public string Name
        {
            get { return "enable-rest"; }
        }

        public string Description
        {
            get { return "Enable Rest feature."; }
        }

        public bool TakesValue
        {
            get { return false; }
        }

        public bool IsHidden
        {
            get { return true; }
        }
    }
}
