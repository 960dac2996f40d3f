using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Options
{
    /// <summary>
    /// Hidden option naming the one platform ("ios" or "android") to build native bundles for;
    /// unset, both are built.
    /// </summary>
    [Service]
    public class NativePackagerPlatformOption : IOptionDefinition
    {
        public string Name => "native-packager-platform";
        public string Description => "Platform to build the native bundles for (ios or android)";
        public bool TakesValue => true;
        public bool IsHidden => true;
    }
}
