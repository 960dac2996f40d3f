/*
 * Defines the hidden command-line flag native-packager-serve, which takes no value and puts the
 * native packager in serve mode.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
    [Service]
    public class NativePackagerServeOption : IOptionDefinition
    {
        public string Name => "native-packager-serve";
        public string Description => "Run the native packager in serve mode";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
