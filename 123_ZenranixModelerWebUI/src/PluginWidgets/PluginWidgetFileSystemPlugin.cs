/*
 * Keeps the plugin widget type registry in step with the widget packages in a project's widgets
 * directory. CreateFileSystemStructure creates that directory. Synchronize, only when
 * EnablePluginWidgetsOption is specified, has the package reader read the directory, passes the
 * types it returns to the registry, and then raises the project's structure change. The plugin
 * adds no module or project files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.PluginWidgets.PackageReader;
using Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    [Export(typeof (IFileSystemPlugin))]
    [Service]
    internal class PluginWidgetFileSystemPlugin : FileSystemPluginBase
    {
        private readonly IOptionProvider optionProvider;
        private readonly IPluginWidgetPackageReader pluginWidgetPackageReader;

        /// <summary>
        /// Both dependencies are resolved from the service locator at construction, so their
        /// services must be registered before this plugin is created.
        /// </summary>
        public PluginWidgetFileSystemPlugin()
        {
            optionProvider = ServiceLocator.Resolve<IOptionProvider>();
            pluginWidgetPackageReader = ServiceLocator.Resolve<IPluginWidgetPackageReader>();
        }

        public override void CreateFileSystemStructure(IProject project)
        {
            // The path comes from WebUILocations.GetWidgetsDirectory, the same directory
            // Synchronize reads packages from.
            ModelerCore.Instance.CreateDirectory(project, new DirectoryInfo(WebUILocations.GetWidgetsDirectory(project)));
        }

        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            var headless = mode.HasFlag(SynchronizeMode.Headless);

            // Without the hidden option this step does nothing and reports success.
            if (!optionProvider.Options.IsOptionSpecified<EnablePluginWidgetsOption>()) return true;

            try
            {
                // The read and the registry update share one try block, so if the read throws,
                // SetPluginWidgetTypes is not called and the registry gets no new types.
                var pluginWidgetTypes = pluginWidgetPackageReader.Read(WebUILocations.GetWidgetsDirectory(project));
                Plugins.PluginBase<PluginWidgetTypeRegistry>.Instance.SetPluginWidgetTypes(pluginWidgetTypes);
            }
            catch (Exception e)
            {
                // Headless runs rethrow so the failure reaches the caller; interactive runs show a
                // dialog and report failure.
                if (headless) throw;

                Dialogs.Error($"An error occurred while synchronizing plugin widgets. {e.Message}", e.ToString());
                return false;
            }

            // Raised only on success, after the registry holds the new types.
            project.RaiseStructureChanged();
            return true;
        }

        /// <summary>
        /// Plugin widgets add no files to module or project file lists.
        /// </summary>
        public override IEnumerable<Packages.PackageFileBase> GetModuleFiles(string projectDir, IModule module)
        {
            return Enumerable.Empty<Packages.PackageFileBase>();
        }

        public override IEnumerable<string> GetProjectFiles(IProject project)
        {
            return Enumerable.Empty<string>();
        }
    }
}
