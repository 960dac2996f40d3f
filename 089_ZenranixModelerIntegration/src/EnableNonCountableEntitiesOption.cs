/*
 * Defines a hidden command-line flag, enable-non-countable-entities, that takes no value and is
 * described as enabling entities that cannot be counted.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class EnableNonCountableEntitiesOption : IOptionDefinition
    {
        public string Name { get { return "enable-non-countable-entities"; } }

        public string Description { get { return "Enables entities that cannot be counted."; } }

        public bool TakesValue { get { return false; } }

        public bool IsHidden { get { return true; } }
    }
}
