using System;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// The state of the main window and the events it raises.
	/// </summary>
	public interface IMainWindowManager
	{
		/// <summary>
		/// Raised when the main window becomes the active window.
		/// </summary>
		event Action Activated;

		/// <summary>
		/// Raised with the new title whenever the window title changes.
		/// </summary>
		event Action<string> TitleChanged;
		event Action StatusChanged;
		event Action RequestFlashWindow;
		event Action MainMenuActivated;
		event Action FullScreenChanged;

		/// <summary>
		/// The current window title; TitleChanged reports changes to it.
		/// </summary>
		string Title { get; }

		/// <summary>
		/// Position and size of the window, which SaveWindowCoordinates stores.
		/// </summary>
		string Version { get; }
		int Left { get; set; }
		int Top { get; set; }
		int Width { get; set; }
		int Height { get; set; }

		/// <summary>
		/// Display modes of the window.
		/// </summary>
		bool IsMaximized { get; set; }
		bool IsFullScreen { get; set; }
		bool DistractionFreeMode { get; set; }

		/// <summary>
		/// The text shown in the status bar; changing it raises StatusChanged.
		/// </summary>
		string StatusText { get; set; }
		/// <summary>
		/// This will cause the mouse pointer to be set to busy
		/// </summary>
		bool IsBusy { get; set; }

		/// <summary>
		/// Store and restore the window position and the tool window layout.
		/// </summary>
		void SaveWindowCoordinates();
		void LoadToolWindowsLayout();
		void SaveToolWindowsLayout();

		/// <summary>
		/// <para>Resets the tool windows layout to the default state.</para>
		/// </summary>
		/// <returns>true if the layout was reset; otherwise, false (the layout will only be reset when the changes are saved)</returns>
		bool ResetToolWindowsLayout();

		// Raising events
		void RaiseActivated();
		/// <summary>
		/// Raises MainMenuActivated.
		/// </summary>
		void RaiseMainMenuActivated();
		/// <summary>
		/// Draws the user's attention to the main window by flashing it, the request that
		/// RequestFlashWindow reports.
		/// </summary>
		void FlashMainWindow();
	}
}
