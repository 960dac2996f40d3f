using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.FormEditorControls.Navigator;
using Zenranix.Modeler.Utility;
using IKeysPressedProvider = Zenranix.Modeler.Utility.IKeysPressedProvider;

namespace Zenranix.Modeler.FormEditorControls
{
	/// <summary>
	/// The graphical form editor: draws an <see cref="IFormView"/> on a scrolling, zooming canvas and
	/// runs the edit states (pointer, selecting, dragging, resizing columns, editing a caption) on
	/// the canvas events, written from what those states call.
	/// </summary>
	public class FormEditorControl : UserControl
	{
		private const int TOOLTIP_OFFSET = 20;

		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly IDragDropHelper dragDropHelper;
		private readonly ToolTip toolTip = new ToolTip();
		private EditState state;

		public FormEditorControl(IFormView formView, IKeysPressedProvider keysPressedProvider, IDragDropHelper dragDropHelper)
		{
			FormView = formView;
			this.keysPressedProvider = keysPressedProvider;
			this.dragDropHelper = dragDropHelper;
			Navigator = new GraphicalNavigator();

			Canvas = new FormEditorCanvas { Dock = DockStyle.Fill, AllowDrop = true };
			Canvas.CanvasPaint += (sender, e) => PaintCanvas(e.Graphics);
			Canvas.CanvasMouseDown += Canvas_MouseDown;
			Canvas.CanvasMouseUp += (sender, e) => { if (e.Button == MouseButtons.Left) state.LeftMouseUp(e); };
			Canvas.CanvasMouseDoubleClick += (sender, e) => { if (e.Button == MouseButtons.Left) state.LeftMouseDoubleClick(e); };
			Canvas.CanvasMouseMove += (sender, e) => state.MouseMove(e);
			Canvas.ViewPort.MouseLeave += (sender, e) => state.MouseLeave();
			Canvas.CanvasKeyDown += (sender, e) => state.KeyDown(e);
			Canvas.CanvasKeyPress += (sender, e) => state.KeyPress(e);
			Canvas.CanvasDragOver += (sender, e) => { state.DragOver(e); InvalidateCanvas(); };
			Canvas.CanvasDragDrop += (sender, e) => { state.DragDrop(e); UpdateCanvasDimensions(); };
			Canvas.CanvasDragLeave += (sender, e) => { state.DragLeave(e); InvalidateCanvas(); };
			Controls.Add(Canvas);

			UpdateCanvasDimensions();
			EnterPointerState();
		}

		public IFormView FormView { get; }

		public FormEditorCanvas Canvas { get; }

		internal INavigator Navigator { get; }

		/// <summary>
		/// With nothing selected the form itself is the selection.
		/// </summary>
		public IView Selection
		{
			get => FormView.Selection ?? FormView;
			set
			{
				FormView.Selection = value;
				InvalidateCanvas();
			}
		}

		public void EnterPointerState()
		{
			EnterState(new PointerState(this, keysPressedProvider, dragDropHelper));
		}

		internal void EnterState(EditState newState)
		{
			var previous = state;
			state = newState;
			previous?.Leave();
			newState.Enter();
			InvalidateCanvas();
		}

		internal void EditCaption(IViewWithCaption view, char firstCharacter)
		{
			if (view == null)
				return;
			Canvas.EnsureVisible(view.Caption.CaptionRectangle);
			EnterState(new EditingCaptionState(this, view, keysPressedProvider, firstCharacter));
		}

		/// <summary>
		/// Moves the selection to the nearest view in the direction; nothing happens when there is none.
		/// </summary>
		internal void Navigate(Direction direction)
		{
			var next = Navigator.Navigate(Selection, FormView, direction);
			if (next == null)
				return;
			Selection = next;
			Canvas.EnsureVisible(next.Rectangle);
		}

		public bool CanHandleEditAction(EditAction editAction) => state.CanHandleEditAction(editAction);

		public bool HandleEditAction(EditAction editAction)
		{
			var handled = state.HandleEditAction(editAction);
			if (handled)
				UpdateCanvasDimensions();
			return handled;
		}

		public void UpdateCursor(Cursor cursor)
		{
			Canvas.ViewPort.Cursor = cursor;
		}

		public void InvalidateCanvas()
		{
			Canvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// The tool tip opens just below the given canvas location.
		/// </summary>
		public void ShowToolTip(string text, Point canvasLocation)
		{
			var location = Canvas.Detransform(canvasLocation);
			toolTip.Show(text, Canvas.ViewPort, location.X, location.Y + TOOLTIP_OFFSET);
		}

		public void HideToolTip()
		{
			toolTip.Hide(Canvas.ViewPort);
		}

		public DragDropEffects DoDragDropModeler(object data, DragDropEffects allowedEffects)
		{
			return DragDropUtil.DoDragDropModelerByGuid(Canvas.ViewPort, data, allowedEffects);
		}

		/// <summary>
		/// Paints the view, then its children over it, then its overlay over those.
		/// </summary>
		public static void PaintElement(Graphics graphics, IView view)
		{
			view.Paint(graphics);
			if (view is IContainerView containerView)
			{
				foreach (var child in containerView.GetChildren(true))
					PaintElement(graphics, child);
			}
			view.PaintOverlay(graphics);
		}

		/// <summary>
		/// Tells the views that listen for focus that a drag moved from one view to another: the
		/// previous view and its containers that do not also contain the new view lose the focus, the
		/// new view and its containers that did not contain the previous view gain it.
		/// </summary>
		internal static void HandleFocusChanged(object draggingObject, IView newView, IView previousView)
		{
			if (ReferenceEquals(newView, previousView))
				return;

			var previousChain = GetContainerChain(previousView);
			var newChain = GetContainerChain(newView);

			foreach (var view in previousChain.Except(newChain).OfType<IListensFocus>())
				view.LostFocus(true);
			foreach (var view in newChain.Except(previousChain).OfType<IListensFocus>())
				view.GainedFocus(draggingObject);
		}

		private static List<IView> GetContainerChain(IView view)
		{
			var chain = new List<IView>();
			for (var current = view; current != null; current = current.ContainerView)
				chain.Add(current);
			return chain;
		}

		private void PaintCanvas(Graphics graphics)
		{
			PaintElement(graphics, FormView);
			state.Paint(graphics);
			Navigator.Paint(graphics);
		}

		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			HideToolTip();
			if (e.Button == MouseButtons.Left)
				state.LeftMouseDown(e);
			else if (e.Button == MouseButtons.Right)
				state.RightMouseDown(e);
		}

		private void UpdateCanvasDimensions()
		{
			FormView.CalculateDimensions();
			Canvas.SetCanvasDimensions(FormView.Rectangle, true);
			InvalidateCanvas();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				state?.Leave();
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
