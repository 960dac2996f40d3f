/*
 * Declares the services the GUI layer is reached through: run mode, thread dispatch, document
 * tracking and saving, main-window state and events, and progress dialogs. Only contracts are
 * given here. Window geometry is exposed as plain ints, while images, bounds, sizes and screens
 * use Eto types.
 */
#nullable disable
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.Gui
{
	public enum DockPosition
	{
		/// <summary>
		/// Values are set explicitly from 0 to 2, so a stored or cast integer keeps its meaning
		/// even if the members are reordered.
		/// </summary>
		Left = 0,
		Right = 1,
		Bottom = 2
	}

	public interface IApplicationRunModeProvider
	{
		bool IsHeadless();
		void InitOnce(bool isHeadless);
	}

	public interface IDispatcher
	{
		bool InvokeRequired { get; }
		void Invoke(Action action);
	}

	public interface IDocumentManager
	{
		event Action DocumentsSaved;
		event Action<IDocumentBase> ActiveDocumentChanged;
		bool IsActiveDocumentModified();
		bool IsAnyDocumentModified();
		/// <summary>
		/// Marked CanBeNull, so every caller must handle a null result before using the document.
		/// </summary>
		[Zenranix.Common.CanBeNull]
		IDocumentBase GetActiveDocument();
		IEnumerable<IDocumentBase> GetOpenDocuments();
		/// <summary>
		/// The argument is marked NotNull. The parameterless save methods beside it take no
		/// document at all.
		/// </summary>
		void SaveDocument([Zenranix.Common.NotNull] IDocumentBase document);
		void SaveActiveDocument();
		void SaveAllDocuments();
		bool EnsureAllDocumentsSaved();
		void DiscardUnsavedChanges();
		bool IsValidDocument(IDocumentBase document);
	}

	public interface IMainWindowManager
	{
		event Action Activated;
		event Action<string> TitleChanged;
		event Action<Eto.Drawing.Image> AppIconChanged;
		event Action StatusChanged;
		event Action RequestFlashWindow;
		event Action MainMenuActivated;
		event Action FullScreenChanged;
		event Action DistractionFreeModeChanged;
		event Action LocationChanged;
		event Action SizeChanged;
		event Action Shown;
		Eto.Drawing.Image AppIcon { get; }
		string Title { get; }
		string Version { get; }
		/// <summary>
		/// Left, Top, Width and Height can be set, while WindowBounds and ClientSize are read-only
		/// Eto values.
		/// </summary>
		int Left { get; set; }
		int Top { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		bool IsMaximized { get; set; }
		bool IsFullScreen { get; set; }
		bool IsShown { get; set; }
		bool DistractionFreeMode { get; set; }
		Eto.Drawing.Rectangle WindowBounds { get; }
		Eto.Drawing.Size ClientSize { get; }
		LocalizableString StatusText { get; set; }
		bool StatusShowProgress { get; }
		/// <summary>
		/// This will cause the mouse pointer to be set to busy
		/// </summary>
		bool IsBusy { get; set; }
		bool StatusShowCancelButton { get; set; }
		/// <summary>
		/// Init takes the Eto form, and the window members above operate on it.
		/// </summary>
		void Init(Eto.Forms.Form mainWindow);
		void SaveWindowCoordinates();
		void LoadToolWindowsLayout();
		void SaveToolWindowsLayout();
		bool ResetToolWindowsLayout();
		void RaiseActivated();
		void RaiseMainMenuActivated();
		void RaiseShown();
		void FlashMainWindow();
		Eto.Forms.Screen GetStartupDisplay();
		void ShowProgress();
		void HideProgress();
		void SendPanesLayoutLoadedAnalytics();
	}

	public interface IProgressDialog
	{
		/// <summary>
		/// The first overload takes flags for progress reporting and cancellation, hands the action
		/// an IProgressInfo and returns a bool. The other two take a message and either return the
		/// Func's result of type T or return nothing.
		/// </summary>
		bool Do(bool reportsProgress, bool supportsCancellation, Action<IProgressInfo> action);
		T Do<T>(LocalizableString message, [Zenranix.Modeler.Utility.InstantHandle] Func<T> action);
		void Do(LocalizableString message, [Zenranix.Modeler.Utility.InstantHandle] Action action);
	}
}
