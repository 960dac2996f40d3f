/*
 * Declares a hidden command-line option, enable-message-definitions, that takes no value and is
 * marked with the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
#pragma warning disable 618
    [Service]
    class EnableMessageDefinitionsOption : IOptionDefinition
    {
        public string Name => "enable-message-definitions";
        public string Description => "Enable Message Definitions.";
        /// <summary>
        /// The option is a bare flag, so no argument follows it.
        /// </summary>
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
#pragma warning restore 618
}
