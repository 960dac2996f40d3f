using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The open app's online identity, and importing apps and modules into it for extensions; the
    /// imports change the app model, which the IDE gives extensions to read only.
    /// </summary>
    [Service]
    public class AppService : IAppService
    {
        public Task<string> GetOnlineAppIDForCurrentAppAsync() => throw new NotSupportedException("The IDE gives extensions no online app ID.");

        public bool TryImportApp(IModel model, string mpkFilePath, string name) => throw ExtensionServices.NoAppModel();

        public bool CheckVersionCompatible(IModel model, string zenranixVersion, out string mismatchMessage) => throw new NotSupportedException("The IDE does not check an app's version for extensions.");

        public bool TryImportModule(IModel model, string moduleMpkPath, string versionId, string version, string packageId) => throw ExtensionServices.NoAppModel();

        public void SynchronizeWithFileSystem(IModel model) => throw ExtensionServices.NoAppModel();
    }
}
