/*
 * Plugs extensions into project file-system synchronization. On a sync it resets the extensions
 * cache when the project is first initialized from disk and gathers dev extensions. It then loads
 * app-level folder extensions only when the extension development option is set and the mode is
 * not FromToolServerToLocalDisk. It also unregisters project extensions when a project closes,
 * and, for modules that name an extension, validates that extension's folder and lists its files
 * for packaging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Manifest;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Extensibility.Plugins
{
    [Service]
    public class ExtensionFileSystemPlugin : FileSystemPluginBase
    {
        private readonly ILogger logger;
        private readonly IFileSystem fileSystem;
        private readonly IAppLevelDevExtensionLoader appLevelExtensionsLoader;
        private readonly IDevExtensionsGatherer devExtensionsGatherer;
        private readonly IOptionProvider optionProvider;
        private readonly IExtensibilityUtils extensibilityUtils;
        private readonly IManifestFileValidator manifestFileValidator;
        private readonly IEnumerable<IExtensionTypeProvider> extensionTypeProviders;
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;

        public override int Weight => 20;

        public ExtensionFileSystemPlugin(
            IProjectManager projectManager, 
            IFileSystem fileSystem, 
            ILogManager logManager, 
            IAppLevelDevExtensionLoader appLevelExtensionsLoader, 
            IDevExtensionsGatherer devExtensionsGatherer,
            IOptionProvider optionProvider, 
            IExtensibilityUtils extensibilityUtils, 
            IManifestFileValidator manifestFileValidator,
            IEnumerable<IExtensionTypeProvider> extensionTypeProviders, 
            IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            this.fileSystem = fileSystem;
            this.appLevelExtensionsLoader = appLevelExtensionsLoader;
            this.devExtensionsGatherer = devExtensionsGatherer;
            this.optionProvider = optionProvider;
            this.extensibilityUtils = extensibilityUtils;
            this.extensionTypeProviders = extensionTypeProviders;
            this.extensionRegistries = extensionRegistries;
            this.manifestFileValidator = manifestFileValidator;
            this.logger = logManager.GetCurrentClassLogger();

            // Subscribed for the plugin's lifetime, so every project close unregisters project
            // extensions in all registries.
            projectManager.ProjectClosed += (_, _) => HandleProjectClosed();
        }

        private void HandleProjectClosed()
        {
            this.logger.Info("Unloading all app-level extensions");
            this.extensionRegistries.ForEach(r => r.UnregisterAllProjectExtensions());
        }

        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            // The cache is emptied and recreated before any loading, so copies made by this sync
            // land in a fresh cache.
            if (mode.HasFlag(SynchronizeMode.InitializeFromLocalDisk))
            {
                var extensionsCacheDir = extensibilityUtils.GetExtensionCacheLoadDirectory(project);
                TryDeleteExtensionsCacheDir(extensionsCacheDir);
                fileSystem.CreateDirectory(extensionsCacheDir);
            }

            // Dev extensions are gathered on every sync, even when loading is skipped below.
            devExtensionsGatherer.GatherDevExtensions(project.ProjectDir);

            // Without the ExtensionDevelopmentFeature option, no folder extensions are loaded, yet
            // the sync still reports success.
            if (!this.optionProvider.Options.IsOptionSpecified<ExtensionDevelopmentFeature>())
            {
                return true;
            }

            if (mode.HasFlag(SynchronizeMode.FromToolServerToLocalDisk))
            {
                return true;
            }

            // With ProjectDir "C:\p" this is "C:\p\extensions".
            var extensionsLoadDirectory = Path.Combine(project.ProjectDir, extensibilityUtils.GetExtensionsDevLoadDirectory());
            // A sync that initializes from local disk counts as opening the project; any other
            // sync that reaches here counts as a file-system synchronization.
            var loadTrigger = mode.HasFlag(SynchronizeMode.InitializeFromLocalDisk)
                ? LoadTrigger.ProjectOpened
                : LoadTrigger.FileSystemSynchronized;

            this.logger.Info($"Loading app-level folder extensions as a result of file system synchronization (Synchronize mode {mode})");
            // The list of newly loaded extensions is not used; every path through this method
            // returns true.
            this.appLevelExtensionsLoader.LoadExtensions(project, extensionsLoadDirectory, loadTrigger);

            return true;
        }

        /// <summary>
        /// Tries to delete the directory with the extensions cache and logs a warning when doing so fails.
        /// </summary>
        /// <remarks>
        /// This method explicitly does not fail when an exception occurs.
        /// We don't want to block users from synchronizing their projects when we fail to clear the cache.
        /// There's the risk that we can't clear the cache at all, because files may be used by external processes.
        /// Or, because the .zenranix-cache folder is hidden by default, users may accidentally add it to source control,
        /// in which case it can't be deleted (while we assume that the other side effects of adding it to source control are worse).
        /// </remarks>
        private void TryDeleteExtensionsCacheDir(string extensionsCacheDir)
        {
            try
            {
                // Slightly odd, but DeleteDirectory will fail if the directory does not exist
                if (fileSystem.DirectoryExists(extensionsCacheDir))
                {
                    fileSystem.DeleteDirectory(extensionsCacheDir);
                }
            }
            catch (Exception e)
            {
                // Failure is only logged; the caller still goes on to CreateDirectory.
                this.logger.WarnException("Unable to delete extension cache directory", e);
            }
        }

        /// <summary>
        /// Checks run in order: the dev extension must be found, its folder must be non-empty, its
        /// name must match the allowed characters, and its manifest must validate; the first
        /// failure is returned unchanged.
        /// </summary>
        public override Result ValidateModuleFiles(string projectDir, IModule module)
        {
            var extensionName = module.ModuleSettings.ExtensionName;
            if (string.IsNullOrEmpty(extensionName))
            {
                // Not an extension, so we have nothing to validate
                return Result.Success();
            }

            var devExtensionResult = devExtensionsGatherer.FindDevExtension(extensionName);
            if (devExtensionResult.Failed)
            {
                return devExtensionResult;
            }

            var devExtension = devExtensionResult.Value;

            if (fileSystem.IsDirectoryEmpty(devExtension.Path))
            {
                return Result.Failure($"Directory '{devExtension.Path}' is empty.");
            }

            // The name checked is the one on the found dev extension, not the module setting.
            var extensionNameValidationResult = extensibilityUtils.ValidateExtensionName(devExtension.ExtensionName);
            
            if (extensionNameValidationResult.Failed)
            {
                return extensionNameValidationResult;
            }

            var validateResult = manifestFileValidator.ValidateManifestFile(devExtension.Path);

            if (validateResult.Failed)
            {
                return validateResult;
            }

            return Result.Success();
        }

        /// <summary>
        /// A module without an extension name, or whose extension cannot be found, contributes no
        /// files and no error.
        /// </summary>
        public override IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module)
        {
            var name = module.ModuleSettings.ExtensionName;
            if (string.IsNullOrEmpty(name))
            {
                // Not an extension
                return Array.Empty<PackageFileBase>();
            }

            var devExtensionResult = devExtensionsGatherer.FindDevExtension(name);
            if (devExtensionResult.Failed)
            {
                return Array.Empty<PackageFileBase>();
            }

            var extensionFiles = this.fileSystem.GetFilesInDirectory(devExtensionResult.Value.Path, "*", SearchOption.AllDirectories);
            // Each provider may exclude files from the full recursive listing; Distinct removes
            // paths excluded by more than one provider.
            var excludedFiles = extensionTypeProviders
                .SelectMany(p => p.GetExcludedExtensionFiles(extensionFiles))
                .Distinct()
                .ToList();

            // Except matches whole path strings and also drops duplicate entries; each remaining
            // file keeps its disk path and gets a path relative to projectDir.
            return extensionFiles.Except(excludedFiles)
                .Select(f => new PackageFileFromDisk(PathUtil.ToRelativePath(f, projectDir), f)).ToList();
        }
    }
}
