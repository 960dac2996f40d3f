using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.Errors;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Loads the extensions that ship with the IDE (the folders of its extensions root) as IDE-level extensions: the
    /// registries keep them when an app closes, and their load issues are handled as IDE-level ones. Each app that opens
    /// is handed to them as their CurrentApp, as the app-level extensions get it, and taken back when it closes.
    /// </summary>
    [Service]
    public class IdeLevelExtensionLoader : IIdeLevelExtensionLoader
    {
        private readonly IExtensionFinder extensionFinder;
        private readonly IExtensionManagementErrorHandler extensionManagementErrorHandler;
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;
        private readonly IFileSystem fileSystem;

        public IdeLevelExtensionLoader(IExtensionFinder extensionFinder, IExtensionManagementErrorHandler extensionManagementErrorHandler,
            IEnumerable<IExtensionRegistry> extensionRegistries, IProjectManager projectManager, IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            this.extensionFinder = extensionFinder;
            this.extensionManagementErrorHandler = extensionManagementErrorHandler;
            this.extensionRegistries = extensionRegistries;
            projectManager.ProjectOpened += (project, _) => ExtensionModel.HandTo(project, Extensions);
            projectManager.ProjectClosed += (_, _) => ExtensionModel.HandTo(null, Extensions);
        }

        /// <summary>
        /// The loaded IDE-level .NET extensions.
        /// </summary>
        private List<ExtensionBase> Extensions => extensionRegistries.OfType<CSharpExtensionRegistry>()
            .SelectMany(registry => registry.GetLoadedExtensions()).Where(e => e.Key.ExtensionLifecycle == ExtensionLifecycle.IdeLevel)
            .Select(e => e.Value).OfType<CSharpExtensionInfo>().SelectMany(info => info.Extensions).ToList();

        /// <summary>
        /// The IDE's own folder is read. Each extension is loaded from its own folder (it is not the user's to change) and stays
        /// until the IDE ends; its web server is started, and it is told it is loaded.
        /// </summary>
        public IReadOnlyList<ExtensionLoadInfo> LoadExtensions(string extensionsRoot)
        {
            var extensionsOnDisk = fileSystem.WithAllowedPath(extensionsRoot, () => extensionFinder.FindExtensionsIn(extensionsRoot, ExtensionLifecycle.IdeLevel));
            var result = new List<ExtensionLoadInfo>();
            foreach (var registry in extensionRegistries)
            {
                var extensionLoadInfos = extensionsOnDisk.Where(e => e.Item2 == registry.ExtensionType)
                    .Select(e => new ExtensionLoadInfo(new ExtensionIdentifier(ExtensionLifecycle.IdeLevel, e.Item1.ExtensionKey),
                        e.Item1.ExtensionDirectory, e.Item1.FolderLoadDescription, e.Item1.Manifest))
                    .ToList();
                result.AddRange(registry.RegisterExtensions(extensionLoadInfos, supportsUnloading: false, useSeparateContext: false));
            }

            var extensions = Extensions;
            ExtensionWebServer.Serve(extensions);
            ExtensionWebServer.Raise<Zenranix.StudioPro.ExtensionsAPI.UI.Events.ExtensionLoaded>(extensions);
            extensionManagementErrorHandler.HandleLoadIssues(ExtensionLifecycle.IdeLevel);
            return result;
        }
    }
}
