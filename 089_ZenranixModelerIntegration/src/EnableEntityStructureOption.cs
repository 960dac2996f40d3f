/*
 * Defines a hidden command-line switch, enable-entity-structure, that takes no value. It is marked
 * as a service so the command-line handling can pick it up with the other option definitions.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class EnableEntityStructureOption : IOptionDefinition
    {
        public string Name
        {
            get { return "enable-entity-structure"; }
        }

        public string Description
        {
            get { return "Enable Entity structure."; }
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
