using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Registries
{
    /// <summary>
    /// Web extensions run in the IDE's web views from their folder's files: registering one records
    /// the folder it is served from, unregistering drops it.
    /// </summary>
    [Service]
    public class WebExtensionRegistry : ExtensionRegistryBase<LoadedExtensionInfo>
    {
        public WebExtensionRegistry(IExtensionManagementErrorHandler extensionManagementErrorHandler)
            : base(extensionManagementErrorHandler)
        {
        }

        public override ExtensionType ExtensionType => ExtensionType.Web;

        protected override LoadedExtensionInfo Load(ExtensionLoadInfo extensionLoadInfo, bool supportsUnloading, bool useSeparateContext)
        {
            return new LoadedExtensionInfo(extensionLoadInfo, supportsUnloading);
        }

        protected override void Unload(LoadedExtensionInfo extension)
        {
        }
    }
}
