/*
 * Contract for a form editor that is at once a tab, dockable window content, Eto bindable,
 * edit-action handler and selection provider. On top of that it exposes the edited form, its view
 * mode and view state, and turns document objects into views, context-menu items and drag-drop
 * targets.
 */
namespace Zenranix.Modeler.WebUI.Forms
{
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core.Gui;
	using Zenranix.Modeler.EditActions;
	using Zenranix.Modeler.FormEditorControls;
	using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	public interface IFormEditor : ITabbedEditor, IDockableWindowContent, Eto.Forms.IBindable, IEditActionHandler, ISelectedObjectProvider, ISelectionHandler
	{
		bool IsInViewMode { get; }

		ViewState ViewState { get; }

		FormBase Form { get; }

		void OpenStructureMode(bool isDesignModeAvailable);

		void EditElementProperties(IDocumentObject element);

		void DeleteSelection(IDeletableView view);

		IFormsView FindView(IDocumentObject element);

		IEnumerable<ToolStripItem> GetContextMenuItems(IDocumentObject element);

		IMoveableView GetDragDropObject(object obj);
	}
}
