/*
 * Declares a hidden command-line switch, enable-additional-flow-shapes, registered as a service.
 * It takes no value, so its presence alone acts as the flag.
 */
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
    [Utility.Service]
    public class EnableAdditionalFlowShapes : IOptionDefinition
    {
        public string Name { get { return "enable-additional-flow-shapes"; } }

        public string Description { get { return "Enable additional ways to render flows."; } }

        public bool TakesValue { get { return false; } }

        public bool IsHidden { get { return true; } }
    }
}
