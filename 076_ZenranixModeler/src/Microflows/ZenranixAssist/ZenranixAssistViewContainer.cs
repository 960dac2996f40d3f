using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
	/// <summary>
	/// The microflow editor as the host of the assist view: its microflow, selection and canvas.
	/// </summary>
	internal class ZenranixAssistViewContainer : IZenranixAssistViewContainer
	{
		private readonly IMicroflowEditor editor;

		public ZenranixAssistViewContainer(IMicroflowEditor editor)
		{
			this.editor = editor;
		}

		public IMicroflowBase Microflow => editor.Microflow;

		public Selection Selection => editor.Selection;

		/// <summary>
		/// The last canvas position the editor's state saw.
		/// </summary>
		public Location MouseLocation => editor.EditState.Mouse;

		/// <summary>
		/// Idle while the pointer tool is active and no mouse button is held on the canvas.
		/// </summary>
		public bool IsIdle => editor.EditState is PointerState && !editor.Canvas.IsDragging;

		public bool ShowSuggestionPoints => editor.Editable;

		public void Invalidate() => editor.InvalidateCanvas();

		public void ShowContextMenu(ContextMenuStrip contextMenu, Location location) => editor.Canvas.ShowContextMenu(contextMenu, location);

		public bool CanUseZenranixAssist() => ZenranixAssistUtils.CanUseZenranixAssist(editor);
	}
}
