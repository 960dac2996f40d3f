/*
 * Reacts to protected-module change events by filtering the changes down to add-on modules and
 * picking a load trigger. It then asks the loader to unload and reload the affected extensions.
 * Init must run first, since it subscribes to the importer's event.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Plugins;
using System.Linq;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    [Service]
    internal class AddOnModuleExtensionManager : IAddOnModuleExtensionManager, IPlugin
    {
        public AddOnModuleExtensionManager(IProtectedModulesImporter protectedModulesImporter, ILogManager logManager, IProtectedModulesExtensionHandler protectedModulesExtensionHandler, IAddOnModuleExtensionLoader addOnModuleExtensionLoader)
        {
            this.addOnModuleExtensionLoader = addOnModuleExtensionLoader;
            logger = logManager.GetCurrentClassLogger();
            this.protectedModulesImporter = protectedModulesImporter;
            this.protectedModulesExtensionHandler = protectedModulesExtensionHandler;
        }

        public void HandleProjectClosed(IProject project)
        {
        }

        public void HandleProjectOpened(IProject project)
        {
        }

        public void HandleProjectStructureChanged(IProject project)
        {
        }

        public void Init()
        {
            protectedModulesImporter.ProtectedModulesChanged += ProtectedModulesChanged;
        }

        private void ProtectedModulesChanged(object sender, ProtectedModulesChangedEventArgs e)
        {
            // Changes synchronized from JSON documents are ignored entirely, so nothing is loaded
            // or unloaded for them.
            if (e.Mode.HasFlag(SynchronizeMode.FromJsonDocuments))
            {
                return;
            }

            // Non-add-on modules are dropped from all three lists, so their extensions are never
            // unloaded here.
            var addedAddOns = e.AddedModules.Where(module => module.ApiModule.IsAddOnModule).ToList();
            var modifiedAddOns = e.ModifiedModules.Where(module => module.ApiModule.IsAddOnModule).ToList();
            var removedAddOns = e.RemovedModules.Where(module => module.ApiModule.IsAddOnModule).ToList();

            ProtectedModulesChange change = new(addedAddOns, modifiedAddOns, removedAddOns, e.Project);
            // The FromJsonDocuments check runs first, so a mode with both flags never reaches this
            // line.
            LoadTrigger loadTrigger = e.Mode.HasFlag(SynchronizeMode.FromModelerDocuments) ? LoadTrigger.ClosingProject : LoadTrigger.Other;

            LoggerUtil.Info(logger, $"Loading add-on module extensions as a result of protected modules changed event (Synchronize mode {e.Mode})");
            // Only enabled extensions of added and modified modules are loaded. Removed modules
            // appear only in the change, which drives unloading.
            var modulesWithExtensions = protectedModulesExtensionHandler.GetEnabledProtectedModuleExtensions(e.Project, addedAddOns.Concat(modifiedAddOns)).ToList();
            addOnModuleExtensionLoader.LoadExtensions(change, loadTrigger, modulesWithExtensions);
        }

        private readonly IAddOnModuleExtensionLoader addOnModuleExtensionLoader;
        private readonly ILogger logger;
        private readonly IProtectedModulesImporter protectedModulesImporter;
        private readonly IProtectedModulesExtensionHandler protectedModulesExtensionHandler;
    }
}
