/*
 * Developer menu actions: opening the settings folder, showing profiling and display-scaling
 * information in dialogs, and testing taskbar flashing. Each method is static and independent,
 * taking any service it needs as a parameter.
 */
using System.IO;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Processes;
using Timer = System.Timers.Timer;

namespace Zenranix.Modeler.Core.View.Menus
{
	public class DevMenuItemsProvider
	{
		public static void ShowSettingsDir(IProcessRunner processRunner)
		{
			// The folder opened is the directory that contains the settings file, not the file
			// itself.
			var zenranixFolder = Path.GetDirectoryName(ModelerSettingsManager.SettingsFilePath);
			processRunner.OpenFolderInFileManager(zenranixFolder);
		}

		public static void ShowProfilingReport()
		{
			var profileReport = Modeler.Profiling.ReportTimings();
			// An empty or null report gets a short notice instead of an empty report dialog.
			if (string.IsNullOrEmpty(profileReport))
			{
				Dialogs.Info("Nothing to report.");
			}
			else
			{
				Dialogs.Info("Profiling report:", profileReport);
			}
		}

		public static void ShowDisplayScalingSettings()
		{
			// Passing 100 lets the scaled result be shown directly as a percentage.
			var displayScalingFactor = Theming.DpiUtil.DpiAware(100);
			Dialogs.Info($"The current display scaling factor is: {displayScalingFactor}%");
		}

		public static void FlashTaskbarIcon(IMainWindowManager mainWindowManager)
		{
			Dialogs.Info("Studio Pro may flash its taskbar icon to attract attention when the main window does not have the focus."
				+ System.Environment.NewLine + System.Environment.NewLine
				+ "To test this feature, minimize the main window, or make a different window active, within 2 seconds after closing this dialog."
				+ System.Environment.NewLine + System.Environment.NewLine
				+ "If you keep Studio Pro's main window active, nothing should happen.");
			// This is a one-shot, two-second timer: AutoReset false makes Elapsed fire once. It is
			// started only after Dialogs.Info returns, which gives the user time to move focus
			// away.
			var timer = new Timer
			{
				Interval = 2000,
				AutoReset = false
			};
			// System.Timers.Timer raises Elapsed on a thread-pool thread unless a synchronizing
			// object is set, and none is set here.
			timer.Elapsed += (s, e) => mainWindowManager.FlashMainWindow();
			timer.Enabled = true;
		}
	}
}
