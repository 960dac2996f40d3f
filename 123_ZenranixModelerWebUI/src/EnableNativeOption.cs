/*
 * Defines enable-native as a hidden command-line switch that takes no value, described as enabling
 * native app export, and registers it as a service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI {
    [Service]
    internal class EnableNativeOption : IOptionDefinition {
        public string Name => "enable-native";
        public string Description => "Enable export of native apps";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
