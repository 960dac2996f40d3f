using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Core.Commands;
using Zenranix.Modeler.Core.View.Environments;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.Profiling;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Core.View
{
    /// <summary>
    /// Supplies the Help &gt; Support Tools submenu; the profiling, memory snapshot, monitor and
    /// progress items are stored in fields so later clicks can flip their enabled or checked state.
    /// </summary>
    [Service]
    internal class SupportToolsMenuItemsProvider : IMenuItemsProvider
    {
        private static readonly LocalizableString profilingNotSupportedOnMacosWarning =
            "Profiling is not yet supported on macOS.";

        private static readonly LocalizableString memorySnapshotsNotSupportedOnMacosWarning =
            "Capturing memory snapshots is not yet supported on macOS.";

        private static readonly IFeatureCommandContext menuCommandContext =
            FeatureCommandContext.From(RevOperationSource.MenuCommand);

        private readonly IDialogManager dialogManager;
        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        private readonly IPerformanceLogFileManager performanceLogFileManager;
        private readonly IDialogs dialogs;
        private readonly IVersionControlCommandProvider versionControlCommandProvider;
        private readonly IDotTraceProfiler dotTraceProfiler;
        private readonly IDotMemoryProfiler dotMemoryProfiler;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IProjectManager projectManager;
        private readonly IEnumerable<IToolWindowProvider> toolWindowProviders;
        private readonly IDeadlockMonitor deadlockMonitor;
        private readonly IActivityMonitor activityMonitor;
        private readonly IProgressSettings progressSettings;
        private readonly ILogManager logManager;
        private readonly IUrlOpener urlOpener;
        private MenuItemViewModel startProfilingMenuItem;
        private MenuItemViewModel stopProfilingMenuItem;
        private MenuItemViewModel captureMemorySnapshotMenuItem;
        private CheckMenuItemViewModel deadlockMonitorMenuItem;
        private CheckMenuItemViewModel simpleProgressDialogMenuItem;

        public SupportToolsMenuItemsProvider(
            [NotNull] IDialogManager dialogManager,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IProcessRunner processRunner,
            [NotNull] IPerformanceLogFileManager performanceLogFileManager,
            [NotNull] IDialogs dialogs,
            [NotNull] IVersionControlCommandProvider versionControlCommandProvider,
            [NotNull] IDotTraceProfiler dotTraceProfiler,
            [NotNull] IDotMemoryProfiler dotMemoryProfiler,
            [NotNull] IToolWindowManager toolWindowManager,
            [NotNull] IProjectManager projectManager,
            [NotNull] IEnumerable<IToolWindowProvider> toolWindowProviders,
            [NotNull] IDeadlockMonitor deadlockMonitor,
            [NotNull] IActivityMonitor activityMonitor,
            [NotNull] IProgressSettings progressSettings,
            [NotNull] ILogManager logManager,
            [NotNull] IUrlOpener urlOpener
        )
        {
            this.dialogManager = dialogManager;
            this.fileSystem = fileSystem;
            this.processRunner = processRunner;
            this.performanceLogFileManager = performanceLogFileManager;
            this.dialogs = dialogs;
            this.versionControlCommandProvider = versionControlCommandProvider;
            this.dotTraceProfiler = dotTraceProfiler;
            this.dotMemoryProfiler = dotMemoryProfiler;
            this.toolWindowManager = toolWindowManager;
            this.projectManager = projectManager;
            this.toolWindowProviders = toolWindowProviders;
            this.deadlockMonitor = deadlockMonitor;
            this.activityMonitor = activityMonitor;
            this.progressSettings = progressSettings;
            this.logManager = logManager;
            this.urlOpener = urlOpener;
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return new MenuItemViewModel(TopLevelMenu.Help, 10, "&Support Tools".I18n(), () => { }, GetChildMenuItems());
        }

        private IEnumerable<IMenuItemViewModel> GetChildMenuItems()
        {
            // Positions start at -1 and are pre-incremented, so the first item gets 0 and
            // separators take up a slot like any other entry.
            var index = -1;
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "L&og Level".I18n(), () => { }, GetLogLevelsItems());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "Performance &Logging".I18n(), () => { },
                GetPerformanceLoggingMenuItems());
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "&Profiling".I18n(), () => { }, GetProfilingMenuItems());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "&Tool Windows".I18n(), () => { }, GetViewMenuItems());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            // Built without an initial check state, so the check mark only follows the monitor
            // after the first toggle reads IsRunning back.
            yield return deadlockMonitorMenuItem = new CheckMenuItemViewModel(TopLevelMenu.Help, ++index,
                "&Enable Responsiveness Monitor".I18n(), (_, _) => ToggleDeadlockMonitor());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            // Starts checked from the current setting, so the menu matches a value kept from an
            // earlier run.
            yield return simpleProgressDialogMenuItem = new CheckMenuItemViewModel(TopLevelMenu.Help, ++index,
                "Enable &Simple Progress Dialog".I18n(), (_, _) => ToggleSimpleProgressDialog(),
                isOn: progressSettings.EnableSimpleProgress);

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            // Version Control Stuff
            yield return MenuItemFromCommand(versionControlCommandProvider.VacuumCommand, ++index);
            yield return MenuItemFromCommand(versionControlCommandProvider.ConvertToFullCloneCommand, ++index);
            yield return MenuItemFromCommand(versionControlCommandProvider.ReFetchCommand, ++index);
            yield return MenuItemFromCommand(versionControlCommandProvider.DumpCommand, ++index);

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("Collect Support &Information").I18n(),
                activityMonitor.CollectSupportInformationCpuAndMemoryUsage);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "Contact &Support".I18n(), () =>
            {
                urlOpener.OpenUrlFromSettings("SupportUrl");
            });
        }

        /// <summary>
        /// Returned as a filled list, not lazily yielded, because every click handler walks this
        /// same list to clear the other check marks.
        /// </summary>
        private IEnumerable<CheckMenuItemViewModel> GetLogLevelsItems()
        {
            var items = new List<CheckMenuItemViewModel>();
            var index = -1;
            foreach (var logLevel in EnumUtil.GetValues<LogLevel>())
            {
                items.Add(new CheckMenuItemViewModel(TopLevelMenu.App, ++index, logLevel.ToLocalizableString(), (sender, _) =>
                {
                    // Only the item being switched on acts; the event for an item being unchecked
                    // is ignored, so a level is never applied twice.
                    if (sender is not CheckCommand checkCommand || !checkCommand.Checked)
                        return;

                    // The tag carries the level given at construction; a non-LogLevel tag leaves
                    // checks and level unchanged.
                    if (checkCommand.Tag is not LogLevel newLogLevel)
                        return;

                    // Makes the items act as radio buttons: exactly the chosen level stays
                    // checked.
                    foreach (var item in items)
                        item.IsChecked = (LogLevel) item.Tag! == newLogLevel;

                    logManager.ChangeLogLevel(newLogLevel);
                }, logLevel, logManager.CurrentLogLevel == logLevel));
            }
            return items;
        }

        private IEnumerable<IMenuItemViewModel> GetPerformanceLoggingMenuItems()
        {
            var index = -1;
            yield return new CheckMenuItemViewModel(TopLevelMenu.Help, ++index, "&Enable Performance Logging".I18n(),
                (_, _) => PerformanceLogger.ToggleLogging(), isOn: PerformanceLogger.Enabled);
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("Start &New Session").I18n(), () =>
            {
                dialogManager.ShowEtoDialog(new PerformanceSessionDialog());
            });
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("&Show Measurements").I18n(), () =>
            {
                dialogManager.ShowEtoDialog(new PerformanceResultsDialog(fileSystem, processRunner,
                    performanceLogFileManager, dialogs));
            });
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("&Compare Measurements").I18n(), () =>
            {
                dialogManager.ShowEtoDialog(new PerformanceComparisonDialog(fileSystem, processRunner,
                    performanceLogFileManager, dialogs));
            });
        }

        /// <summary>
        /// Stop starts disabled because no profiling session runs when the menu is built.
        /// </summary>
        private IEnumerable<IMenuItemViewModel> GetProfilingMenuItems()
        {
            var index = -1;
            yield return startProfilingMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                StringUtil.Ellipsify("St&art Profiling").I18n(), StartProfiling);
            yield return stopProfilingMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                "St&op Profiling".I18n(), StopProfiling,
                isEnabled: false);
            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);
            yield return captureMemorySnapshotMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                StringUtil.Ellipsify("&Capture Memory Snapshot").I18n(), CaptureMemorySnapshot);
        }

        /// <summary>
        /// Only enabled providers filed under SupportTools appear, each at its own position rather
        /// than a running index.
        /// </summary>
        private IEnumerable<IMenuItemViewModel> GetViewMenuItems()
        {
            var supportToolsWindows =
                toolWindowProviders.Where(p => p.IsEnabled && p.Menu == ToolWindowMenu.SupportTools);
            foreach (var toolWindowProvider in supportToolsWindows)
            {
                // Project-enabled items, so a tool window can be opened only while the project
                // manager allows it.
                yield return new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.Help, toolWindowProvider.MenuItemPosition,
                    toolWindowProvider.MenuItemTitle, () => { toolWindowManager.ActivateToolWindow(toolWindowProvider.Id); });
            }
        }

        private void StartProfiling()
        {
            if (OperatingSystem.IsMacOS())
            {
                dialogs.Info(profilingNotSupportedOnMacosWarning);
                return;
            }

            // A failed start leaves every item as it was, so Start stays available for another
            // try.
            if (!dotTraceProfiler.Start())
                return;

            // Start and Stop are exclusive, and snapshots are blocked while a trace runs.
            startProfilingMenuItem.IsEnabled = false;
            stopProfilingMenuItem.IsEnabled = true;

            captureMemorySnapshotMenuItem.IsEnabled = false;
        }

        /// <summary>
        /// Restores the state StartProfiling changed, making snapshots available again.
        /// </summary>
        private void StopProfiling()
        {
            dotTraceProfiler.Stop();

            stopProfilingMenuItem.IsEnabled = false;
            startProfilingMenuItem.IsEnabled = true;

            captureMemorySnapshotMenuItem.IsEnabled = true;
        }

        private void CaptureMemorySnapshot()
        {
            if (OperatingSystem.IsMacOS())
            {
                dialogs.Info(memorySnapshotsNotSupportedOnMacosWarning);
                return;
            }

            dotMemoryProfiler.TakeSnapshot();
        }

        /// <summary>
        /// The check mark is read back from IsRunning rather than assumed, so it shows the real
        /// state even if Start or Stop does not take effect.
        /// </summary>
        private void ToggleDeadlockMonitor()
        {
            if (deadlockMonitor.IsRunning)
                deadlockMonitor.Stop();
            else
                deadlockMonitor.Start();

            deadlockMonitorMenuItem.IsChecked = deadlockMonitor.IsRunning;
        }

        /// <summary>
        /// Writes the flipped setting first, then mirrors the same value on the check mark.
        /// </summary>
        private void ToggleSimpleProgressDialog()
        {
            var newValue = !progressSettings.EnableSimpleProgress;
            progressSettings.EnableSimpleProgress = newValue;
            simpleProgressDialogMenuItem.IsChecked = newValue; 
        }

        /// <summary>
        /// The id doubles as the menu position; the item starts from the command's current Enabled
        /// flag.
        /// </summary>
        private static MenuItemViewModel MenuItemFromCommand(IFeatureCommand command, int id)
        {
            var item = new MenuItemViewModel(TopLevelMenu.Help, id, command.MenuItemCaption,
                () => command.Execute(menuCommandContext), command.Enabled);
            // The handler keeps the item alive as long as the command and is never removed, so
            // building the menu twice would subscribe twice.
            command.StateChanged += state =>
            {
                item.IsVisible = state.Visible;
                item.IsEnabled = state.Enabled;
                item.LocalizableText = state.MenuItemCaption;
            };

            return item;
        }
    }
}
