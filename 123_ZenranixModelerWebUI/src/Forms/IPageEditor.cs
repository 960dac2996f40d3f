/*
 * Contract for a page editor that reports neutral mode, refreshes its contents and handles edit
 * actions, with CanHandleEditAction as the query paired with HandleEditAction. It also edits
 * captions, scrolls a view into sight and highlights the layout.
 */
namespace Zenranix.Modeler.WebUI.Forms
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.FormEditorControls.Captions;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	public interface IPageEditor
	{
		bool IsInNeutralMode { get; }

		void RefreshContents();

		bool CanHandleEditAction(EditAction action);

		bool HandleEditAction(EditAction action);

		void EditCaption(IViewWithCaption viewWithCaption);

		void EnsureVisible(IFormsView formsView);

		void HighlightLayout();
	}
}
