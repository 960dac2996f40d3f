using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// The view model of an editor tab; it links the tab window to the document and the editor that
	/// shows it.
	/// </summary>
	public interface ITabbedEditorViewModel : IDockableWindowViewModel
	{
		/// <summary>
		///     Gets whether the view has been modified (is not used to show/hide toolwindows).
		/// </summary>
		bool IsModified { get; }

		/// <summary>
		///     Indicates task category modified should not to be shown.
		/// </summary>
		bool IsMergingDocument { get; }

		/// <summary>
		///     Gets a reference to the document that is being viewed (is not used to show/hide toolwindows).
		/// </summary>
		IDocument Document { get; }

		/// <summary>
		///     Gets a reference to a view that displays the document (is not used to show/hide toolwindows).
		/// </summary>
		ITabbedEditor Editor { get; }

		/// <summary>
		/// Cleanup method that is implemented in concrete subclasses to clean up resources when the
		/// editor is closed.
		/// </summary>
		void OnClosed();

		/// <summary>
		/// Query the object selection of the current editor, or <c>null</c> if
		/// no editor is active or if the active editor does not know about
		/// the active selected object.
		/// </summary>
		ISelectedObjectProvider GetSelectedObjectProvider();

		/// <summary>
		/// Discards all changes in the current editor.
		/// </summary>
		void Discard();

		/// <summary>
		///     Save the editor window. This must always be called last in the loading phase.
		/// </summary>
		void Save();

		/// <summary>
		/// Moves focus to the element described by focusInfo, like ITabbedEditor.FocusElement.
		/// </summary>
		void FocusElement(FocusInfo focusInfo);

		/// <summary>
		/// Stops pending end-of-edit calls, like ITabbedEditor.DeregisterFinishEditing.
		/// </summary>
		void DeregisterFinishEditing();
	}
}
