/*
 * Builds the Help menu's "Support Tools" submenu as view models: log level choice, performance
 * logging, profiling, a simple progress toggle, support information collection and a support link.
 * GetMenuItems returns one top-level item whose children come from iterator methods, so they are
 * created only when a consumer enumerates them. Some of those methods store the items they create
 * in fields, and later click handlers use those fields to enable, disable or check the items.
 * Because those fields are assigned only while the iterators run, the handlers depend on the
 * children having been enumerated first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Environments;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.Profiling;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Processes;
using Zenranix.Modeler.Utility.Profiling;
using IProcessRunner = Zenranix.Modeler.Utility.Processes.IProcessRunner;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Core.View
{
    [Service]
    internal class SupportToolsMenuItemsProvider : IMenuItemsProvider
    {
        /// <summary>
        /// Shown through dialogs.Info on macOS, in place of starting a trace or taking a snapshot.
        /// </summary>
        private static readonly LocalizableString profilingNotSupportedOnMacosWarning =
            "Profiling is not yet supported on macOS.";

        private static readonly LocalizableString memorySnapshotsNotSupportedOnMacosWarning =
            "Capturing memory snapshots is not yet supported on macOS.";

        private readonly IDialogManager dialogManager;
        private readonly IFileSystem fileSystem;
        private readonly IProcessRunner processRunner;
        private readonly IPerformanceLogFileManager performanceLogFileManager;
        private readonly IDialogs dialogs;
        private readonly IDotTraceProfiler dotTraceProfiler;
        private readonly IDotMemoryProfiler dotMemoryProfiler;
        private readonly IActivityMonitor activityMonitor;
        private readonly IProgressSettings progressSettings;
        private readonly ILogManager logManager;
        private readonly IUrlOpener urlOpener;
        /// <summary>
        /// Set while GetProfilingMenuItems is enumerated; StartProfiling and StopProfiling switch
        /// these items' IsEnabled as a group, and until then the fields are null.
        /// </summary>
        private MenuItemViewModel startProfilingMenuItem;
        private MenuItemViewModel stopProfilingMenuItem;
        private MenuItemViewModel captureMemorySnapshotMenuItem;
        /// <summary>
        /// Set in GetChildMenuItems so ToggleSimpleProgressDialog can update the check mark to
        /// match the stored setting.
        /// </summary>
        private CheckMenuItemViewModel simpleProgressDialogMenuItem;

        public SupportToolsMenuItemsProvider(
            [NotNull] IDialogManager dialogManager,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IProcessRunner processRunner,
            [NotNull] IPerformanceLogFileManager performanceLogFileManager,
            [NotNull] IDialogs dialogs,
            [NotNull] IDotTraceProfiler dotTraceProfiler,
            [NotNull] IDotMemoryProfiler dotMemoryProfiler,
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
            this.dotTraceProfiler = dotTraceProfiler;
            this.dotMemoryProfiler = dotMemoryProfiler;
            this.activityMonitor = activityMonitor;
            this.progressSettings = progressSettings;
            this.logManager = logManager;
            this.urlOpener = urlOpener;
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            // The top-level item itself does nothing when clicked; GetChildMenuItems is passed as
            // an iterator that has not run yet, so its children are built on first enumeration.
            yield return new MenuItemViewModel(TopLevelMenu.Help, 10, "&Support Tools".I18n(), () => { }, GetChildMenuItems());
        }

        private IEnumerable<IMenuItemViewModel> GetChildMenuItems()
        {
            // Starting at -1 with pre-increment numbers the items from 0, separators included: log
            // level 0, separator 1, performance logging 2, profiling 3, separator 4, simple
            // progress 5, separator 6, collect 7, contact 8.
            var index = -1;
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "L&og Level".I18n(), () => { }, GetLogLevelsItems());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "Performance &Logging".I18n(), () => { },
                GetPerformanceLoggingMenuItems());
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "&Profiling".I18n(), () => { }, GetProfilingMenuItems());

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            // The assignment inside the yield keeps a reference for the toggle handler; the
            // initial check comes from progressSettings at the time of enumeration, and the
            // handler ignores its arguments.
            yield return simpleProgressDialogMenuItem = new CheckMenuItemViewModel(TopLevelMenu.Help, ++index,
                "Enable &Simple Progress Dialog".I18n(), (_, _) => ToggleSimpleProgressDialog(), null,
                _isChecked: progressSettings.EnableSimpleProgress);

            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("Collect Support &Information").I18n(),
                activityMonitor.CollectSupportInformationCpuAndMemoryUsage);

            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, "Contact &Support".I18n(), () =>
            {
                urlOpener.OpenUrlFromSettings("SupportUrl");
            });
        }

        private IEnumerable<CheckMenuItemViewModel> GetLogLevelsItems()
        {
            // Filled eagerly rather than yielded, because every handler's closure walks this same
            // list to update its siblings.
            var items = new List<CheckMenuItemViewModel>();
            var index = -1;
            // Distinct: Warning is another name of Warn.
            foreach (var logLevel in EnumUtil.GetValues<LogLevel>().Distinct())
            {
                // Each level is passed as the item's tag and read back from the sender in the
                // handler; only the level equal to the current one starts checked.
                items.Add(new CheckMenuItemViewModel(TopLevelMenu.Help, ++index, logLevel.GetCaption(), (sender, _) =>
                {
                    // Events where the command ends up unchecked change nothing.
                    if (sender is not CheckCommand checkCommand || !checkCommand.Checked)
                        return;

                    if (checkCommand.Tag is not LogLevel newLogLevel)
                        return;

                    // Re-marks every item so only the one whose tag equals the chosen level stays
                    // checked; the cast holds because every item in this list was built with a
                    // LogLevel tag.
                    foreach (var item in items)
                        item.IsChecked = (LogLevel) item.Tag! == newLogLevel;

                    // Applied after the menu marks have been updated.
                    logManager.ChangeLogLevel(newLogLevel);
                }, logLevel, logManager.CurrentLogLevel == logLevel));
            }
            return items;
        }

        private IEnumerable<IMenuItemViewModel> GetPerformanceLoggingMenuItems()
        {
            var index = -1;
            // Toggles PerformanceLogger's static state; the initial check reflects
            // PerformanceLogger.Enabled when the submenu is enumerated.
            yield return new CheckMenuItemViewModel(TopLevelMenu.Help, ++index, "&Enable Performance Logging".I18n(),
                (_, _) => PerformanceLogger.ToggleLogging(), null, _isChecked: PerformanceLogger.Enabled);
            yield return new MenuItemViewModel(TopLevelMenu.Help, ++index, StringUtil.Ellipsify("Start &New Session").I18n(), () =>
            {
                // Each click constructs a new dialog.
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

        private IEnumerable<IMenuItemViewModel> GetProfilingMenuItems()
        {
            var index = -1;
            // Stored so the profiling handlers can switch enablement; Stop starts disabled because
            // no trace is running when the menu is built.
            yield return startProfilingMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                StringUtil.Ellipsify("St&art Profiling").I18n(), StartProfiling);
            yield return stopProfilingMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                "St&op Profiling".I18n(), StopProfiling,
                isEnabled: false);
            yield return new SeparatorMenuItemViewModel(TopLevelMenu.Help, ++index);
            yield return captureMemorySnapshotMenuItem = new MenuItemViewModel(TopLevelMenu.Help, ++index,
                StringUtil.Ellipsify("&Capture Memory Snapshot").I18n(), CaptureMemorySnapshot);
        }

        private void StartProfiling()
        {
            // The macOS check comes before any call to the profiler, so on macOS the menu states
            // stay unchanged.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                dialogs.Info(profilingNotSupportedOnMacosWarning);
                return;
            }

            // When Start reports failure, the menu items are left as they are and Start stays
            // available.
            if (!dotTraceProfiler.Start())
                return;

            startProfilingMenuItem.IsEnabled = false;
            stopProfilingMenuItem.IsEnabled = true;

            // Snapshot capture is disabled while a trace runs; StopProfiling enables it again.
            captureMemorySnapshotMenuItem.IsEnabled = false;
        }

        private void StopProfiling()
        {
            // The menu is reset to the not-profiling layout after Stop, whatever Stop did.
            dotTraceProfiler.Stop();

            stopProfilingMenuItem.IsEnabled = false;
            startProfilingMenuItem.IsEnabled = true;

            captureMemorySnapshotMenuItem.IsEnabled = true;
        }

        private void CaptureMemorySnapshot()
        {
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                dialogs.Info(memorySnapshotsNotSupportedOnMacosWarning);
                return;
            }

            // Menu states are not touched here.
            dotMemoryProfiler.TakeSnapshot();
        }

        private void ToggleSimpleProgressDialog()
        {
            // Inverts the stored setting rather than the item's current check state, then makes
            // the check mark follow that value.
            var newValue = !progressSettings.EnableSimpleProgress;
            progressSettings.EnableSimpleProgress = newValue;
            simpleProgressDialogMenuItem.IsChecked = newValue; 
        }
    }
}
