/*
 * Keeps the main window's title, status text, busy flag and placement, and passes application
 * lifecycle events on to listeners. The constructor checks its dependencies, subscribes to the WPF
 * application's Activated and Exit events and to project open and close, then builds the first
 * title and loads the saved window placement. The title is rebuilt and TitleChanged raised
 * whenever a project opens or closes. StatusChanged fires only when the status text or busy flag
 * really changes. SaveWindowCoordinates writes the current placement back to the settings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	internal class ApplicationManager : IApplicationManager
	{
		/// <summary>
		/// Shown when nothing else is reported; blank values assigned to StatusText also fall back
		/// to it.
		/// </summary>
		private const string STANDBY_STATUS_TEXT = "Ready";

		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IDevSettingsProvider devSettingsProvider;
		private readonly IEnvironmentProvider environmentProvider;
		private readonly IProjectManager projectManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		
		private string statusText = STANDBY_STATUS_TEXT;
		private bool isBusy;

		public event Action<string> TitleChanged;
		public event Action StatusChanged;
		public event Action RequestFlashWindow;
		public event Action Started;
		public event Action Activated;
		public event Action RequestClose;
		public event Action<CancelEventArgs> Closing;
		public event Action Closed;
		
		public string Title { get; private set; }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public bool IsMaximized { get; set; }
		
		public string StatusText
		{
			get { return statusText; }
			set
			{
				// Empty or whitespace-only text such as "  " trims to empty and becomes "Ready".
				string newValue = value.Trim();
				if (string.IsNullOrEmpty(newValue))
					newValue = STANDBY_STATUS_TEXT;

				// Unchanged text returns early, so listeners are not notified for identical
				// values.
				if (Equals(newValue, statusText))
					return;

				statusText = newValue;
				StatusChanged?.Invoke();
			}
		}

		public bool IsBusy
		{
			get { return isBusy; }
			set
			{
				if (Equals(value, isBusy))
					return;

				isBusy = value;
				StatusChanged?.Invoke();
			}
		}

		public ApplicationManager([NotNull] IModelerVersionProvider modelerVersionProvider,
			[NotNull] IDevSettingsProvider devSettingsProvider,
			[NotNull] IEnvironmentProvider environmentProvider,
			[NotNull] IProjectManager projectManager,
			[NotNull] IModelerSettingsManager modelerSettingsManager)
		{
			if (modelerVersionProvider == null)
				throw new ArgumentNullException("modelerVersionProvider");
			if (devSettingsProvider == null)
				throw new ArgumentNullException("devSettingsProvider");
			if (environmentProvider == null)
				throw new ArgumentNullException("environmentProvider");
			if (projectManager == null)
				throw new ArgumentNullException("projectManager");
			if (modelerSettingsManager == null)
				throw new ArgumentNullException("modelerSettingsManager");
			
			this.modelerVersionProvider = modelerVersionProvider;
			this.devSettingsProvider = devSettingsProvider;
			this.environmentProvider = environmentProvider;
			this.projectManager = projectManager;
			this.modelerSettingsManager = modelerSettingsManager;
			
			// Application.Current is dereferenced here, so construction needs a running WPF
			// application.
			System.Windows.Application.Current.Activated += RaiseActivated;
			System.Windows.Application.Current.Exit += new ExitEventHandler(RaiseClosed);

			// The event arguments are ignored; the title is rebuilt from the project manager's
			// current project.
			projectManager.ProjectOpened += (project, isNewProject) => UpdateTitle();
			projectManager.ProjectClosed += (project, modelerIsClosing) => UpdateTitle();
			
			// Title is set before the first project event, so it is never null after construction.
			UpdateTitle();
			LoadWindowCoordinates();
		}

		/// <summary>
		/// Builds the title in layers: version base, dev-mode and impersonation suffixes,
		/// environment prefix, then project name and path around it.
		/// </summary>
		private void UpdateTitle()
		{
			Title = string.Format("Zenranix Modeler {0}", modelerVersionProvider.GetRealVersionText());

			if (devSettingsProvider.IsDevModeEnabled)
				Title += " (dev mode)";

			var impersonatedVersion = devSettingsProvider.ImpersonatedVersion;
			if (impersonatedVersion.HasValue)
				Title += string.Format(" (impersonating {0})", impersonatedVersion);

			// The prefix is added after the suffixes, so it leads the whole title, e.g. "[TEST]
			// Zenranix Modeler 1.2 (dev mode)".
			if (environmentProvider.DtapEnvironment != DtapEnvironment.PRODUCTION)
			{
				string envTitle = environmentProvider.DtapEnvironment.GetCaption().ToUpperInvariant();
				Title = string.Format("[{0}] {1}", envTitle, Title);
			}

			var project = projectManager.Project;
			if (project != null)
			{
				string projectName = project.Name;
				// A versioned project shows its line caption after the name.
				if (project.IsVersioned)
					projectName = projectName + " (" + project.RevLocation.Line.Caption + ")";
				// Example: "Shop (Main) - [TEST] Zenranix Modeler 1.2 - C:\p\Shop.mpr".
				Title = string.Format("{0} - {1} - {2}", projectName, Title, project.FilePath);
			}

			TitleChanged?.Invoke(Title);
		}

		private void LoadWindowCoordinates()
		{
			var settings = modelerSettingsManager.Settings;

			// preventing main form from opening outside working area
			Rect checkRectangle = new Rect(settings.MainFormLocation, new Size(DpiUtil.DpiAware(20), DpiUtil.DpiAware(20)));
			// Only a 20 by 20 DPI-scaled square at the saved top-left corner must fit inside some
			// working area; the rest of the window may still extend off-screen.
			if (DpiUtil.DisplayWorkingAreas.Any(w => w.Contains(checkRectangle)))
			{
				Location = settings.MainFormLocation;
				Size = settings.MainFormSize;
				IsMaximized = settings.MainFormMaximized;
			}
			else
			{
				// saved location is not inside any display's working area
				Location = new Point(100, 100);
				// Fallback placement used when the saved corner is off every display.
				Size = new Size(1100, 700);
				IsMaximized = false;
			}
		}

		/// <summary>
		/// Persists whatever Location, Size and IsMaximized hold at this moment, then saves the
		/// settings.
		/// </summary>
		public void SaveWindowCoordinates()
		{
			modelerSettingsManager.Settings.MainFormLocation = Location;
			modelerSettingsManager.Settings.MainFormSize = Size;
			modelerSettingsManager.Settings.MainFormMaximized = IsMaximized;
			modelerSettingsManager.SaveSettings();
		}

		public void Close()
		{
			RequestClose?.Invoke();
		}

		public void FlashMainWindow()
		{
			RequestFlashWindow?.Invoke();
		}

		public void RaiseStarted()
		{
			Started?.Invoke();
		}

		private void RaiseActivated(object sender, EventArgs e)
		{
			Activated?.Invoke();
		}

		/// <summary>
		/// Every handler receives the same args object, so a Cancel set by any handler is visible
		/// to the caller afterwards.
		/// </summary>
		public void RaiseClosing(CancelEventArgs e)
		{
			Closing?.Invoke(e);
		}

		/// <summary>
		/// Bound to the application's Exit event in the constructor.
		/// </summary>
		private void RaiseClosed(object sender, ExitEventArgs e)
		{
			Closed?.Invoke();
		}
	}
}
