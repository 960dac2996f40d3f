/*
 * Declares a hidden command-line option, enable-non-integer-keys, that takes no value and is
 * registered as a service; its description covers non-integer keys for consumed OData services.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class EnableNonIntegerKeys : IOptionDefinition
    {
        public string Name => "enable-non-integer-keys";

        public string Description => "Enables non-integer keys in consumed OData services.";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
