/*
 * Contract for the view model behind the docking area. It holds the tool window and document
 * window collections, opens, activates and closes tabbed editors, and saves, restores and resets
 * the layout. It reports changes outward through events. Through request events it asks for work
 * to be done, and some of these expect a return value: the saved layout string, or the open editor
 * view models. DefaultDockPosition lists the sides a tool window can start docked on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using IToolWindowContentViewModel = Zenranix.Modeler.Core.View.ToolWindows.IToolWindowContentViewModel;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IDockControlViewModel
	{
		event Action<ITabbedEditor> ActiveTabbedEditorChanged;
		event Action<ISelectedObjectProvider> ActiveControlChanged;
		event Action<string> RequestLoadLayout;
		/// <summary>
		/// Because this is a Func event, invoking it returns only the last subscribed handler's
		/// result, so more than one subscriber would hide the earlier results.
		/// </summary>
		event Func<string> RequestSaveLayout;
		event Action RequestResetLayout;
		event Func<IEnumerable<ITabbedEditorViewModel>> RequestOpenTabbedEditorViewModels;

		ObservableCollection<IToolWindowViewModel> ToolWindowViewModels { get; }
		ObservableCollection<IDockableWindowViewModel> DocumentWindowViewModels { get; }
		bool RaiseTabbedEditorChangedEvents { set; get; }

		void Init();
		/// <summary>
		/// Register a window with the manager. Often > 1 windows can be managed at once, in which case the order denotes which order they will be in when re-creating the layout
		/// </summary>
		void RegisterToolWindow(IDockableWindowContent view, IToolWindowContentViewModel viewModel, string id,
			string title, DefaultDockPosition defaultDockPosition, int defaultSize, bool defaultIsVisible, int minSize, int order);
		void UnregisterToolWindow(IToolWindowViewModel toolWindowViewModel);

		void AddTabbedEditor(IDocument document);
		/// <summary>
		/// Returns nothing, while the Try variants below return a bool that callers must check
		/// before treating the editor as gone.
		/// </summary>
		void UnsafeCloseTabbedEditor(ITabbedEditor tabbedEditor);
		bool TryCloseTabbedEditor(ITabbedEditor tabbedEditor);
		bool TryCloseAllTabbedEditors();
		/// <summary>
		/// Returns a bool for the editors about to close. OnTabbedEditorsClosed is its counterpart,
		/// called with the editors after they close.
		/// </summary>
		bool OnTabbedEditorsClosing(IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels);
		void OnTabbedEditorsClosed(IEnumerable<ITabbedEditorViewModel> tabbedEditorViewModels);
		void RaiseActiveTabbedEditorChanged();
		void ActivateTabbedEditor(IDocument document);
		void ActivateTab(IDockableWindowViewModel windowViewModel);
		bool IsAnyTabbedEditorOpen();
		IEnumerable<ITabbedEditor> GetTabbedEditors();
		IEnumerable<ITabbedEditorViewModel> GetOpenTabbedEditorViewModels();
		/// <summary>
		/// Marked CanBeNull, so callers must handle a null result.
		/// </summary>
		[CanBeNull]
		ITabbedEditor GetTabbedEditor(IDocument document);
		/// <summary>
		/// Also marked CanBeNull: there may be no active tabbed editor.
		/// </summary>
		[CanBeNull]
		ITabbedEditorViewModel GetActiveTabbedEditorViewModel();
		IEnumerable<IToolWindowViewModel> GetVisibleToolWindows();
		void HideAllToolWindows();
		IToolWindowViewModel GetToolWindow(string id);
		/// <summary>
		/// Looks a tool window up by the type of its content view model, where GetToolWindow looks
		/// it up by string id.
		/// </summary>
		TToolWindowContentViewModel GetToolWindowContent<TToolWindowContentViewModel>();
		void RaiseActiveControlChanged(IDockableWindowContent control);

		/// <summary>
		/// Takes a layout string, the same kind of value GetCurrentLayout returns.
		/// </summary>
		void RestoreLayout(string layout);
		string GetCurrentLayout();
		void ResetLayout();

		/// <summary>
		/// Works on dockable window view models directly, below the document-level editor methods
		/// above.
		/// </summary>
		bool HasTab(IDockableWindowViewModel windowViewModel);
		void AddTab(IDockableWindowViewModel windowViewModel);
		void RemoveTab(IDockableWindowViewModel windowViewModel);
	}

	public enum DefaultDockPosition
	{
		Left,
		Right,
		Bottom
	}
}
