using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IDockControlViewModel
	{
		event Action<ITabContent> ActiveTabbedEditorChanged;
		/// <summary>
		/// Raised with the selection provider of the control that became active, so property views
		/// can follow focus.
		/// </summary>
		event Action<ISelectedObjectProvider> ActiveControlChanged;
		event Action<string> RequestLoadLayout;
		/// <summary>
		/// Returns the serialized layout string that RestoreLayout later accepts.
		/// </summary>
		event Func<string> RequestSaveLayout;
		event Action<IDockableWindowViewModel> DockableWindowActivated;
		event Action RequestResetLayout;
		event Func<IEnumerable<ITabbedEditorViewModel>> RequestOpenTabbedEditorViewModels;
		event RequestFloatToolWindowHandler RequestFloatToolWindow;
		event Action<string, int> RequestSetToolWindowTabIndex;
		ObservableCollection<IToolWindowViewModel> ToolWindowViewModels { get; }
		ObservableCollection<ITabViewModel> DocumentWindowViewModels { get; }
		/// <summary>
		/// When false, tab activation changes are not reported, which lets bulk opening or closing
		/// of editors avoid a burst of change events.
		/// </summary>
		bool RaiseTabbedEditorActiveChangedEvents { get; set; }
		/// <summary>
		/// Keyed by dock position, valued by the id of the tool window selected there by default.
		/// </summary>
		Dictionary<DockPosition, string> DefaultSelectedToolWindow { get; }

		void Init();
		/// <summary>
		/// The mergingDocument flag marks a document being opened as part of a merge rather than
		/// plain editing.
		/// </summary>
		void AddTabbedEditor(IDocumentBase document, bool mergingDocument);

		/// <summary>
		/// Close the particular tabged editor (without asking any question).
		/// </summary>
		/// <param name="tabbedEditor">The tabbed editor to be closed</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="tabbedEditor"/> is not open.</exception>
		void UnsafeCloseTabbedEditor(ITabContent tabbedEditor);

		/// <summary>
		/// Try closing the particular tabbed editor.
		/// Ask confirmation for unused widgets. Asking for confirmation doesn't ask for unsaved changes!
		/// </summary>
		bool TryCloseTabbedEditor(ITabContent tabContent);

		/// <summary>
		/// Try to close all the tabbed editors. It does not ask
		/// confirmation if the widget is unused or if it is saved
		/// (it simply checks the preferences).
		/// </summary>
		/// <returns>false if the user cancel the close operation</returns>
		bool TryCloseAllTabbedEditors();

		/// <summary>
		/// Main goal: provide a message to every tab (content) to be closed.
		/// It means the tab asks for confirmation (if the document is dirty).
		/// Then it notify the tabs about non dirty and used widgets! And
		/// initiate 'propagating' to dependencings.
		/// </summary>
		/// <param name="closingViewModels">The viewmodels closing</param>
		/// <returns>Whether closing is allowed</returns>
		bool OnTabbedEditorsClosing(IReadOnlyList<ITabViewModel> closingViewModels);
		/// <summary>
		/// Lets callers re-announce the current active editor, for example after suppressing events
		/// with RaiseTabbedEditorActiveChangedEvents.
		/// </summary>
		void RaiseActiveTabbedEditorChanged();
		void ActivateTabbedEditor(IDocumentBase document);
		void ActivateTab(IDockableWindowViewModel windowViewModel);
		bool IsAnyTabbedEditorOpen();

		/// <summary>
		/// Gets all open <see cref="TabbedEditor"/>s
		/// </summary>
		IEnumerable<ITabbedEditor> GetTabbedEditors();
		/// <summary>
		/// Returns view models rather than the editors themselves, so callers can track tabs
		/// without touching their content.
		/// </summary>
		IEnumerable<ITabbedEditorViewModel> GetOpenTabbedEditorViewModels();

		[CanBeNull]
		ITabbedEditor GetTabbedEditor(IDocumentBase document);

		/// <summary>
		/// Returns the document of the active tabbed editor, or null if not main editor is active
		/// </summary>
		/// <returns>The active document of the tabbed editor, can be null</returns>
		[CanBeNull]
		IDocumentBase GetActiveDocument();

		/// <summary>
		/// Returns the active tabbed editor.
		/// </summary>
		/// <returns>The active tabbed editor or null</returns>
		[CanBeNull]
		ITabContent GetActiveTab();

		/// <summary>
		/// Size, location and isFloating only apply when the window floats; defaultIsVisible is the
		/// state that ResetLayout goes back to.
		/// </summary>
		void RegisterToolWindow(
			IDockableWindowContent view, IToolWindowContentViewModel viewModel,
			string id, LocalizableString title,
			DockPosition dockPosition, int tabIndex,
			Size size, Point location,
			bool isVisible, bool isSelected, bool isFloating, bool defaultIsVisible
		);
		void UnregisterToolWindow(IToolWindowViewModel toolWindowViewModel);

		IEnumerable<IToolWindowViewModel> GetVisibleToolWindows();
		void HideAllToolWindows();
		void HideToolWindow(string id);

		/// <summary>
		/// Looks a tool window up by the same id it was registered with.
		/// </summary>
		IToolWindowViewModel GetToolWindow(string id);

		/// <summary>
		/// Finds the content view model by its type, so at most one tool window per content type is
		/// expected.
		/// </summary>
		TToolWindowContentViewModel GetToolWindowContent<TToolWindowContentViewModel>();
		void RaiseActiveControlChanged(IDockableWindowContent control);
		/// <summary>
		/// Takes a string produced by GetCurrentLayout.
		/// </summary>
		void RestoreLayout(string layout);
		string GetCurrentLayout();
		void ResetLayout();

		bool HasTab(ITabViewModel windowViewModel);
		void AddTab(ITabViewModel windowViewModel);
		void RemoveTab(ITabViewModel windowViewModel);
	}

	/// <summary>
	/// Location and size give the screen bounds of the floating window for the tool window with
	/// this id.
	/// </summary>
	public delegate void RequestFloatToolWindowHandler(string id, Point location, Size size);
}
