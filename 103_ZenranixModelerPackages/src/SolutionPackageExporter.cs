/*
 * Exports a project as a solution package by running an ordered series of process steps that all
 * read and write one ExportPackageState. The steps prepare temporary folders, synchronize with the
 * file system, check source modules for actions with missing files, export protected modules to
 * module files, and finally hand a manifest to the packager. A finalize step removes the temporary
 * snapshot, the module export folder and the allowed package path. A step that fails adds a
 * message to the state's error list, requests cancellation, or does both, and Export joins those
 * messages into the returned result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages.Export;
using Zenranix.Modeler.Packages.Properties;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class SolutionPackageExporter : ISolutionPackageExporter
    {
        private readonly IFileSystem fileSystem;
        private readonly IActionsWithMissingFilesFinder actionsWithMissingFilesFinder;
        private readonly IDependencyCandidateFinder dependencyCandidateFinder;
        private readonly IModulePackageExporter modulePackageExporter;
        private readonly IPackager packager;
        private readonly IRevSnapshotter snapshotter;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IProcessFactory processFactory;
        private readonly IProcessRunnerFactory processRunnerFactory;
        /// <summary>
        /// Not used by the steps themselves; the whole set is handed to the packager in
        /// CreatePackage.
        /// </summary>
        private readonly IEnumerable<IExportPackageHook> packageHooks;
        private readonly ILogger logger;

        public SolutionPackageExporter(IFileSystem fileSystem, IDependencyCandidateFinder dependencyCandidateFinder, IActionsWithMissingFilesFinder actionsWithMissingFilesFinder, IModulePackageExporter modulePackageExporter, IPackager packager, IRevSnapshotter snapshotter, IFileSystemPluginRegistry fileSystemPluginRegistry, IProcessFactory processFactory, IProcessRunnerFactory processRunnerFactory, IEnumerable<IExportPackageHook> packageHooks, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            this.dependencyCandidateFinder = dependencyCandidateFinder;
            this.actionsWithMissingFilesFinder = actionsWithMissingFilesFinder;
            this.modulePackageExporter = modulePackageExporter;
            this.packager = packager;
            this.snapshotter = snapshotter;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.processFactory = processFactory;
            this.packageHooks = packageHooks;
            this.processRunnerFactory = processRunnerFactory;
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Each step closes over the same state object, so paths and the manifest set by one step
        /// are what later steps read; the order of AddStep calls is the order these values get
        /// filled in.
        /// </summary>
        public Result Export(IProject project, string packageFilePath, DataSnapshotType dataSnapshotType, bool isHeadless = false)
        {
            var exportProcess = processFactory.Create(Resources.ExportSolutionPackageTitle, false);
            var state = new ExportPackageState
            {
                Project = project,
                PackageFilePath = packageFilePath,
                DataSnapshotType = dataSnapshotType,
                IsHeadless = isHeadless
            };

            exportProcess.AddStep(Resources.SolutionPackageExporter_PreparingFilesystem, false, progressInfo => PrepareFileSystem(progressInfo, state));
            // FinalizeFileSystem undoes what PrepareFileSystem set up and reads
            // TempSnapshotFilePath, which PrepareFileSystem sets to None first.
            exportProcess.AddFinalizeStep(Resources.SolutionPackageExporter_Finalizing, false, _ => FinalizeFileSystem(state));

            exportProcess.AddStep(Resources.SolutionPackageExporter_SynchronizingFileSystem, false, progressInfo => SynchronizeWithFileSystem(progressInfo, state));
            exportProcess.AddStep(Resources.SolutionPackageExporter_CheckingActions, false, progressInfo => CheckMissingFilesForActions(progressInfo, state));

            exportProcess.AddStep(Resources.SolutionPackageExporter_ExportingProtectedModules, true, progressInfo => ExportProtectedModules(progressInfo, state));
            exportProcess.AddStep(Resources.SolutionPackageExporter_CreatingThePackage, true, progressInfo => CreatePackage(progressInfo, state));

            var result = processRunnerFactory.Create(exportProcess).Run();
            var errorResult = string.Empty;
            if (state.Errors.Any())
            {
                // Aggregate needs at least one element, hence the Any check; errors "A" and "B"
                // become "A", a newline, then "B".
                errorResult = state.Errors.Aggregate((result, current) => result + Environment.NewLine + current);
            }
            return Result.Conditional(result, errorResult);
        }

        /// <summary>
        /// Depends on ExportProtectedModules having set ProtectedModuleExportItems and
        /// PackageManifest. The IDs of the exported protected modules go to the packager together
        /// with the manifest and the export hooks.
        /// </summary>
        internal void CreatePackage(IProgressInfo progressInfo, ExportPackageState state)
        {
            progressInfo.ReportMessage("Packaging solution...");
            var projectModuleIds = state.ProtectedModuleExportItems.Select(m => m.Module.ID).ToSet();
            packager.Export(state.Project.ProjectDir, state.Project, state.PackageFilePath, state.PackageManifest, projectModuleIds, packageHooks, progressInfo);
        }

        internal void ExportProtectedModules(IProgressInfo progressInfo, ExportPackageState state)
        {
            // Only source modules not from the app store whose export level is Protected are
            // exported; their paths sit under the random folder chosen in PrepareFileSystem.
            state.ProtectedModuleExportItems = state.Project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore)
                .Where(m => m.ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
                .Select(m => ProtectedModuleExportItem.Create(fileSystemPluginRegistry, dependencyCandidateFinder, m, state.RelativeModuleExportBasePath))
                .ToList();

            state.PackageManifest = PackageManifest.ForProject(state.Project.Name);
            // Project files inside protected module directories are left out here, because those
            // modules are added as module files in the loop below.
            state.PackageManifest.AddFiles(GetProjectFiles(state.Project, state.ProtectedModuleExportItems));
            // The returned path is kept in state so FinalizeFileSystem can delete a snapshot this
            // export created.
            state.TempSnapshotFilePath = IncludeDataSnapshot(state.PackageManifest, state.DataSnapshotType, state.Project, progressInfo);

            foreach (var exportItem in state.ProtectedModuleExportItems)
            {
                progressInfo.ReportMessage("Exporting add-on module '{0}'...".I18n(exportItem.Module.Name));
                modulePackageExporter.Export(exportItem.Module, exportItem.AdditionalFiles, exportItem.AbsoluteExportPath, progressInfo);
                // The manifest maps the solution path "modules/<name>.mxmodule" to the file just
                // written under the export folder.
                state.PackageManifest.AddFile(exportItem.RelativeSolutionPath, exportItem.RelativeExportPath);
            }
        }

        private void CheckMissingFilesForActions(IProgressInfo progressInfo, ExportPackageState state)
        {
            // Any source module that is not from the app store and has at least one action with
            // missing files stops the export with one general error message.
            if (state.Project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore).Any(m => actionsWithMissingFilesFinder.GetActionsWithMissingFiles(m).Any()))
            {
                state.Errors.Add(Resources.SolutionPackageExporter_MissingSourceFilesModules);
                progressInfo.RequestCancellation();
            }
        }

        private void SynchronizeWithFileSystem(IProgressInfo progressInfo, ExportPackageState state)
        {
            // Headless runs synchronize without asking the user anything.
            var synchronizeMode = state.IsHeadless ? SynchronizeMode.ProjectExport | SynchronizeMode.Headless : SynchronizeMode.ProjectExport;
            // A failed synchronization is reported through Errors and cancels the remaining steps.
            if (!fileSystemPluginRegistry.Synchronize(state.Project, synchronizeMode))
            {
                state.Errors.Add(Resources.SolutionPackageExporter_FilesystemSynchronizationFailed);
                progressInfo.RequestCancellation();
            }
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so a cleanup failure does not change the export
        /// result; a failure on one call skips the calls after it.
        /// </summary>
        private void FinalizeFileSystem(ExportPackageState state)
        {
            try
            {
                if (state.TempSnapshotFilePath.HasValue)
                {
                    // Only a snapshot created with DataSnapshotType.New has a path here; an
                    // existing project snapshot is never deleted.
                    fileSystem.DeleteFile(state.TempSnapshotFilePath.Value);
                }
                fileSystem.DeleteDirectory(state.AbsoluteModuleExportBasePath);
                fileSystem.RemoveAllowedPath(state.PackagePath);
            }
            catch (Exception e)
            {
                logger.ErrorException("Failed to clean up temp directory after export", e);
            }
        }

        private void PrepareFileSystem(IProgressInfo progressInfo, ExportPackageState state)
        {
            // Reset first so FinalizeFileSystem finds None when ExportProtectedModules never ran.
            state.TempSnapshotFilePath = Option.None;
            // Path.GetDirectoryName returns null for a root path, which ThrowIfNull turns into an
            // exception.
            state.PackagePath = Path.GetDirectoryName(state.PackageFilePath).ThrowIfNull();
            // A random folder name under ".zenranix-cache" keeps each export's module files apart
            // from earlier ones.
            state.RelativeModuleExportBasePath = Path.Combine(".zenranix-cache", Path.GetRandomFileName());
            state.AbsoluteModuleExportBasePath = ProjectUtil.ToAbsolutePath(state.Project, state.RelativeModuleExportBasePath);

            try
            {
                // The package directory is added as an allowed path before it is created;
                // FinalizeFileSystem removes it again.
                fileSystem.AddAllowedPath(state.PackagePath);
                fileSystem.CreateDirectory(state.PackagePath);
                fileSystem.CreateDirectory(state.AbsoluteModuleExportBasePath);
            }
            catch (Exception e)
            {
                // This failure cancels and is logged, but adds nothing to Errors, so Export's
                // error text stays empty in this case.
                progressInfo.RequestCancellation();
                logger.ErrorException("Failed to create directories for export", e);
            }
        }

        private IEnumerable<string> GetProjectFiles(IProject project, IEnumerable<IProtectedModuleExportItem> exportItems)
        {
            var protectedModulePaths = exportItems.SelectMany(m => m.ModuleDirectories).ToArray();
            // A file is kept only when it lies under none of the protected module directories;
            // with no protected modules the All over an empty array is true, so every project file
            // is kept.
            return fileSystemPluginRegistry.Plugins.SelectMany(p => p.GetProjectFiles(project)).Where(f => protectedModulePaths.All(p => !PathUtil.IsInRootPath(f, p)));
        }

        /// <summary>
        /// Adds the data snapshot, if any, to the manifest as "data-snapshot.zip" and returns the
        /// path of a temporary file that the export owns. New creates a fresh snapshot in a temp
        /// file and returns that path; Existing adds the project's snapshot only when one exists
        /// and returns None; None adds nothing; any other value throws.
        /// </summary>
        private Option<string> IncludeDataSnapshot(PackageManifest packageManifest, DataSnapshotType dataSnapshotType, IProject project, IProgressInfo info)
        {
            switch (dataSnapshotType)
            {
                case DataSnapshotType.New:
                    var tempSnapshotFilePath = PathUtil.GetTempFileName();
                    if (info != null)
                    {
                        info.ReportMessage("Creating snapshot...");
                    }
                    snapshotter.CreateSnapshot(project, tempSnapshotFilePath);
                    packageManifest.AddFile("data-snapshot.zip", tempSnapshotFilePath);
                    return tempSnapshotFilePath;
                case DataSnapshotType.Existing:
                    if (snapshotter.SnapshotExists(project))
                    {
                        packageManifest.AddFile("data-snapshot.zip", RevSnapshotter.GetSnapshotFilePath(project));
                    }
                    return Option.None;
                case DataSnapshotType.None:
                    return Option.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(dataSnapshotType), dataSnapshotType, null);
            }
        }
    }

    /// <summary>
    /// Shared by all export steps: the init properties come from Export, and the settable ones are
    /// filled in step order by PrepareFileSystem, then ExportProtectedModules.
    /// </summary>
    public class ExportPackageState
    {
        public IProject Project { get; init; }
        public string PackageFilePath { get; init; }
        public DataSnapshotType DataSnapshotType { get; init; }
        public bool IsHeadless { get; init; }

        public Option<string> TempSnapshotFilePath { get; set; }
        public string AbsoluteModuleExportBasePath { get; set; }
        public string PackagePath { get; set; }
        /// <summary>
        /// Steps append messages here; Export joins them with newlines once the process has run.
        /// </summary>
        public List<string> Errors { get; } = [];
        public PackageManifest PackageManifest { get; set; }
        public string RelativeModuleExportBasePath { get; set; }
        public List<IProtectedModuleExportItem> ProtectedModuleExportItems { get; set; }
    }
}
