using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Export.Native
{
    /// <summary>
    /// When given on the command line, the exported native app starts with its animations turned off.
    /// </summary>
    [Service]
    public class DisableNativeAnimationsOption : IOptionDefinition
    {
        public string Name => "disable-native-animations";

        public string Description => "Disable the animations of the native app";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
