/*
 * Keeps a running app's styling in step with edits to the project's theme files. While the runtime
 * is connected and theme generation is enabled, two file watchers cover the theme source and theme
 * folders, and their create, change and delete events are merged into one stream. Once events stop
 * for a second, a development SCSS compile runs. Only a successful compile is followed by a theme
 * export and a model reload on the runtime. Connection changes start and stop the watchers, and
 * errors during regeneration are logged, not thrown.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Atlas.Bundling;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.RuntimeConnector;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;

namespace Zenranix.Modeler.WebUI.Atlas
{
    [Service]
    internal class AtlasGUIPlugin : GuiPluginBase
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRuntimeController runtimeController;
        private readonly IProjectManager projectManager;
        private readonly IAtlasStylesGenerator stylesGenerator;
        private readonly IAtlasStylesExporter stylesExporter;
        private readonly IThemeSettingsManager themeSettingsManager;
        /// <summary>
        /// Null until the runtime first connects; replaced on each StartWatching call.
        /// </summary>
        private FileSystemWatcher themeSourceWatcher;
        private FileSystemWatcher themeWatcher;

        public AtlasGUIPlugin(IRuntimeController runtimeController, IProjectManager projectManager, IAtlasStylesGenerator stylesGenerator, IAtlasStylesExporter stylesExporter, IThemeSettingsManager themeSettingsManager)
        {
            this.runtimeController = runtimeController;
            this.projectManager = projectManager;
            this.stylesGenerator = stylesGenerator;
            this.stylesExporter = stylesExporter;
            this.themeSettingsManager = themeSettingsManager;
        }

        /// <summary>
        /// Only subscribes to connection changes; no folder is watched until the runtime reports a
        /// connection.
        /// </summary>
        public override void Init()
        {
            runtimeController.IsConnectedChanged += OnIsConnectedChanged;
        }

        private void StartWatching()
        {
            // Disposes the watchers from an earlier connection first, so a repeated connect event
            // does not leave two sets of watchers on the same folders.
            StopWatching();

            // Only last-write changes are reported, in the folder and all its subfolders; setting
            // EnableRaisingEvents here starts each watcher as soon as it is built.
            themeSourceWatcher = new FileSystemWatcher()
            {
                Path = AtlasLocations.GetThemeSourceDirectory(projectManager.Project),
                IncludeSubdirectories = true,
                EnableRaisingEvents = true,
                NotifyFilter = NotifyFilters.LastWrite
            };

            themeWatcher = new FileSystemWatcher()
            {
                Path = AtlasLocations.GetThemeDirectory(projectManager.Project),
                IncludeSubdirectories = true,
                EnableRaisingEvents = true,
                NotifyFilter = NotifyFilters.LastWrite
            };

            // Throttle drops every event followed by another within one second, so saving several
            // files at once leads to a single regeneration about a second after the last write.
            Observable.Merge(
                    Observable.FromEventPattern<FileSystemEventArgs>(themeSourceWatcher, nameof(themeSourceWatcher.Created)),
                    Observable.FromEventPattern<FileSystemEventArgs>(themeSourceWatcher, nameof(themeSourceWatcher.Changed)),
                    Observable.FromEventPattern<FileSystemEventArgs>(themeSourceWatcher, nameof(themeSourceWatcher.Deleted)),
                    Observable.FromEventPattern<FileSystemEventArgs>(themeWatcher, nameof(themeWatcher.Created)),
                    Observable.FromEventPattern<FileSystemEventArgs>(themeWatcher, nameof(themeWatcher.Changed)),
                    Observable.FromEventPattern<FileSystemEventArgs>(themeWatcher, nameof(themeWatcher.Deleted))
                    )
                .Throttle(TimeSpan.FromSeconds(1))
                .Subscribe(TryRegenerateStyling);
        }

        private void StopWatching()
        {
            themeSourceWatcher?.Dispose();
            themeWatcher?.Dispose();
        }

        /// <summary>
        /// With theme generation turned off, connection changes are ignored, so watchers are
        /// neither started nor stopped here.
        /// </summary>
        private void OnIsConnectedChanged(IsConnectedChangedEventArgs obj)
        {
            if (!themeSettingsManager.ShouldGenerateTheme)
                return;

            if (runtimeController.IsConnected)
                StartWatching();
            else
                StopWatching();
        }

        /// <summary>
        /// Catches every exception so that a failed compile, export or reload is only logged; the
        /// event argument is unused because any change regenerates the whole theme.
        /// </summary>
        private void TryRegenerateStyling(EventPattern<FileSystemEventArgs> d)
        {
            try
            {
                GenerateStyling();
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "An error occurred when regenerating styling.", e);
            }
        }

        private void GenerateStyling()
        {
            stylesGenerator.CompileDevScss(projectManager.Project, true);

            // The compile outcome is read back from LastDevCompileResult; on failure nothing is
            // exported and the runtime is not reloaded.
            if (!stylesGenerator.LastDevCompileResult.Result.Successful)
                return;

            // The current time in ticks is passed as a string, so each export gets a different
            // value; two exports one second apart differ by 10,000,000 ticks.
            stylesExporter.ExportTheme(projectManager.Project, true, DateTime.Now.Ticks.ToString());
            runtimeController.ReloadModel(projectManager.Project.DeploymentID);
        }
    }
}
