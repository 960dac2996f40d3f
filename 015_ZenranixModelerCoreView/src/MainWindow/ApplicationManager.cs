using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// The application as a whole: its title (with the open app), status, the main window's saved
	/// position (kept by the main window manager) and the events around starting, activating and
	/// closing it.
	/// </summary>
	[Service]
	internal class ApplicationManager : IApplicationManager
	{
		private const string PRODUCT_NAME = "Zenranix Studio Pro";

		private readonly IMainWindowManager mainWindowManager;
		private readonly IProjectManager projectManager;

		private string statusText = string.Empty;
		private bool isBusy;

		public event Action<string> TitleChanged;
		public event Action StatusChanged;
		public event Action RequestFlashWindow;
		public event Action Started;
		public event Action Activated;
		public event Action RequestClose;
		public event Action Closed;
		public event Action MainMenuActivated;

		public ApplicationManager(IMainWindowManager mainWindowManager, IProjectManager projectManager)
		{
			this.mainWindowManager = mainWindowManager;
			this.projectManager = projectManager;

			mainWindowManager.Activated += () => Activated?.Invoke();
			mainWindowManager.MainMenuActivated += () => MainMenuActivated?.Invoke();
			projectManager.ProjectOpened += (project, isNewProject) => UpdateTitle();
			projectManager.ProjectClosed += (project, modelerIsClosing) => UpdateTitle();

			UpdateTitle();
		}

		public string Title { get; private set; }

		public bool IsMaximized
		{
			get => mainWindowManager.IsMaximized;
			set => mainWindowManager.IsMaximized = value;
		}

		public string StatusText
		{
			get => statusText;
			set
			{
				var newValue = value ?? string.Empty;
				if (newValue == statusText)
					return;

				statusText = newValue;
				StatusChanged?.Invoke();
			}
		}

		public bool IsBusy
		{
			get => isBusy;
			set
			{
				if (value == isBusy)
					return;

				isBusy = value;
				StatusChanged?.Invoke();
			}
		}

		public double Left
		{
			get => mainWindowManager.Left;
			set => mainWindowManager.Left = (int) value;
		}

		public double Top
		{
			get => mainWindowManager.Top;
			set => mainWindowManager.Top = (int) value;
		}

		public double Width
		{
			get => mainWindowManager.Width;
			set => mainWindowManager.Width = (int) value;
		}

		public double Height
		{
			get => mainWindowManager.Height;
			set => mainWindowManager.Height = (int) value;
		}

		public void SaveWindowCoordinates() => mainWindowManager.SaveWindowCoordinates();

		/// <summary>
		/// Asks whoever shows the main window to close it.
		/// </summary>
		public void Close() => RequestClose?.Invoke();

		/// <summary>
		/// Nothing of the application itself holds the window open; the open app is closed (and may
		/// refuse) by the main window's own closing.
		/// </summary>
		public bool OnMainWindowClosing() => true;

		public void FlashMainWindow()
		{
			RequestFlashWindow?.Invoke();
			mainWindowManager.FlashMainWindow();
		}

		public void RaiseStarted() => Started?.Invoke();

		public void RaiseMainMenuActivated() => MainMenuActivated?.Invoke();

		public void RaiseClosed() => Closed?.Invoke();

		/// <summary>
		/// "Zenranix Studio Pro 1.2.3", or with an open app "Shop - Zenranix Studio Pro 1.2.3 - C:\Apps\Shop\Shop.mpr".
		/// </summary>
		private void UpdateTitle()
		{
			var title = $"{PRODUCT_NAME} {typeof(ApplicationManager).Assembly.GetName().Version}";

			var project = projectManager.Project;
			if (project != null)
				title = $"{project.Name} - {title} - {project.FilePath}";

			Title = title;
			TitleChanged?.Invoke(Title);
		}
	}
}
