using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
    /// <summary>
    /// Hidden option giving the port the native packager serves on; unset, the packager manager
    /// uses 8083.
    /// </summary>
    [Service]
    public class NativePackagerPortOption : IOptionDefinition
    {
        public string Name => "native-packager-port";
        public string Description => "Port the native packager serves on";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
