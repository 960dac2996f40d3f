using System;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// The main window's state for the rest of the IDE: its saved position and size (the modeler
	/// settings' MainWindowLayout), full-screen and distraction-free modes, the status bar text and
	/// progress, the tool windows' layout, and the events around activating, showing and flashing it.
	/// </summary>
	[Service]
	internal class MainWindowManager : IMainWindowManager
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IContainer container;
		private readonly IModelerVersionProvider modelerVersionProvider;

		private Form mainWindow;
		private int left;
		private int top;
		private int width;
		private int height;
		private bool isFullScreen;
		private bool distractionFreeMode;
		private LocalizableString statusText = LocalizableString.Empty;

		public event Action Activated;

		/// <summary>
		/// The title is the application manager's, which rebuilds it when a project opens or closes.
		/// </summary>
		public event Action<string> TitleChanged
		{
			add => ApplicationManager.TitleChanged += value;
			remove => ApplicationManager.TitleChanged -= value;
		}
		public event Action<Image> AppIconChanged;
		public event Action StatusChanged;
		public event Action RequestFlashWindow;
		public event Action MainMenuActivated;
		public event Action FullScreenChanged;
		public event Action DistractionFreeModeChanged;
		public event Action LocationChanged;
		public event Action SizeChanged;
		public event Action Shown;

		/// <summary>
		/// The dock control's view model is taken from the container when the layout is used: its
		/// tool windows take this manager themselves. So is the application manager, which takes
		/// this manager too.
		/// </summary>
		public MainWindowManager(IModelerSettingsManager modelerSettingsManager, IContainer container,
			IModelerVersionProvider modelerVersionProvider)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.container = container;
			this.modelerVersionProvider = modelerVersionProvider;

			var layout = modelerSettingsManager.Settings.MainWindowLayout;
			left = layout.Left;
			top = layout.Top;
			width = layout.Width;
			height = layout.Height;
			IsMaximized = layout.IsMaximized;
		}

		public Image AppIcon => mainWindow?.Icon;

		private IApplicationManager ApplicationManager => container.Resolve<IApplicationManager>();

		public string Title => ApplicationManager.Title;

		public string Version => modelerVersionProvider.GetDisplayVersion();

		public int Left
		{
			get => left;
			set { if (left == value) return; left = value; LocationChanged?.Invoke(); }
		}

		public int Top
		{
			get => top;
			set { if (top == value) return; top = value; LocationChanged?.Invoke(); }
		}

		public int Width
		{
			get => width;
			set { if (width == value) return; width = value; SizeChanged?.Invoke(); }
		}

		public int Height
		{
			get => height;
			set { if (height == value) return; height = value; SizeChanged?.Invoke(); }
		}

		public bool IsMaximized { get; set; }

		public bool IsFullScreen
		{
			get => isFullScreen;
			set { if (isFullScreen == value) return; isFullScreen = value; FullScreenChanged?.Invoke(); }
		}

		public bool IsShown { get; set; }

		public bool DistractionFreeMode
		{
			get => distractionFreeMode;
			set { if (distractionFreeMode == value) return; distractionFreeMode = value; DistractionFreeModeChanged?.Invoke(); }
		}

		public Rectangle WindowBounds => mainWindow?.Bounds ?? new Rectangle(Left, Top, Width, Height);

		public Size ClientSize => mainWindow?.ClientSize ?? new Size(Width, Height);

		public LocalizableString StatusText
		{
			get => statusText;
			set { statusText = value; StatusChanged?.Invoke(); }
		}

		public bool StatusShowProgress { get; private set; }

		/// <summary>
		/// Busy shows the status bar's progress (callers that set a busy flag).
		/// </summary>
		public bool IsBusy
		{
			get => StatusShowProgress;
			set { StatusShowProgress = value; StatusChanged?.Invoke(); }
		}

		public bool StatusShowCancelButton { get; set; }

		public void Init(Form mainWindow)
		{
			this.mainWindow = mainWindow;
			AppIconChanged?.Invoke(mainWindow.Icon);
		}

		public void SaveWindowCoordinates()
		{
			var layout = modelerSettingsManager.Settings.MainWindowLayout;
			layout.Left = Left;
			layout.Top = Top;
			layout.Width = Width;
			layout.Height = Height;
			layout.IsMaximized = IsMaximized;
			modelerSettingsManager.SaveSettings();
		}

		public void LoadToolWindowsLayout()
		{
			var dockLayout = modelerSettingsManager.Settings.MainWindowLayout.DockLayout;
			if (!string.IsNullOrEmpty(dockLayout))
				container.Resolve<IDockControlViewModel>().RestoreLayout(dockLayout);
		}

		public void SaveToolWindowsLayout()
		{
			modelerSettingsManager.Settings.MainWindowLayout.DockLayout = container.Resolve<IDockControlViewModel>().GetCurrentLayout();
			modelerSettingsManager.SaveSettings();
		}

		public bool ResetToolWindowsLayout()
		{
			container.Resolve<IDockControlViewModel>().ResetLayout();
			return true;
		}

		public void RaiseActivated() => Activated?.Invoke();

		public void RaiseMainMenuActivated() => MainMenuActivated?.Invoke();

		public void RaiseShown()
		{
			IsShown = true;
			Shown?.Invoke();
		}

		public void FlashMainWindow() => RequestFlashWindow?.Invoke();

		/// <summary>
		/// The screen that holds the saved top-left corner of the window, else the primary screen.
		/// </summary>
		public Screen GetStartupDisplay()
		{
			var corner = new PointF(Left, Top);
			return Screen.Screens.FirstOrDefault(screen => screen.Bounds.Contains(corner)) ?? Screen.PrimaryScreen;
		}

		public void ShowProgress()
		{
			StatusShowProgress = true;
			StatusChanged?.Invoke();
		}

		public void HideProgress()
		{
			StatusShowProgress = false;
			StatusChanged?.Invoke();
		}

		public void SendPanesLayoutLoadedAnalytics()
		{
			logger.Debug("Tool window layout loaded.");
		}
	}
}
