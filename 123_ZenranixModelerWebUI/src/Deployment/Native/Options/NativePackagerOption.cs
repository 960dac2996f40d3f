using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
    /// <summary>
    /// Hidden flag: present, a deployment also builds the native release bundles.
    /// </summary>
    [Service]
    public class NativePackagerOption : IOptionDefinition
    {
        public string Name => "native-packager";
        public string Description => "Build the native release bundles when deploying";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
