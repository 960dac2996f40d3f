using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
    /// <summary>
    /// Hidden option giving the host the native packager serves on; unset, the packager picks its
    /// own.
    /// </summary>
    [Service]
    public class NativePackagerHostOption : IOptionDefinition
    {
        public string Name => "native-packager-host";
        public string Description => "Host the native packager serves on";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
