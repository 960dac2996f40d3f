// AutoCanvas: the scrolling, zooming drawing surface of the mapping and microflow editors, written from its callers
// (089/040 mapping editors and canvases, 076 MicroflowEditor). The editors draw and hit-test in canvas coordinates;
// this control turns view port pixels into canvas coordinates and back, by the scroll position and the zoom.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
	public class AutoCanvas : UserControl
	{
		/// <summary>
		/// Zoom stays between 10% and 400%, and the zoom keys move it in steps of 10 points.
		/// </summary>
		private const int MinimumZoomPercentage = 10;
		private const int MaximumZoomPercentage = 400;
		private const int ZoomStep = 10;

		private readonly CanvasViewPort viewPort;
		private readonly HScrollBar hScrollBar;
		private readonly VScrollBar vScrollBar;
		/// <summary>
		/// Canvas area in canvas coordinates; its Location may be negative, and the scroll bars use
		/// its Left and Top as their minimums.
		/// </summary>
		private Rectangle canvasDimensions;
		/// <summary>
		/// Always kept clamped, in canvas coordinates.
		/// </summary>
		private Point viewPortPosition;
		private int zoomPercentage = 100;

		public AutoCanvas()
		{
			viewPort = new CanvasViewPort(this);
			hScrollBar = new HScrollBar();
			vScrollBar = new VScrollBar();
			// The new value goes through the property so it is clamped and the view port is
			// redrawn. Scroll bar values are in canvas units, so no conversion is needed.
			hScrollBar.Scroll += (sender, e) => ViewPortPosition = new Point(e.NewValue, viewPortPosition.Y);
			vScrollBar.Scroll += (sender, e) => ViewPortPosition = new Point(viewPortPosition.X, e.NewValue);
			Controls.Add(viewPort);
			Controls.Add(hScrollBar);
			Controls.Add(vScrollBar);
		}

		public event PaintEventHandler CanvasPaint;
		public event MouseEventHandler CanvasMouseDown;
		public event MouseEventHandler CanvasMouseUp;
		public event MouseEventHandler CanvasMouseMove;
		public event MouseEventHandler CanvasMouseDoubleClick;
		public event KeyEventHandler CanvasKeyDown;
		public event KeyPressEventHandler CanvasKeyPress;
		public event DragEventHandler CanvasDragOver;
		public event DragEventHandler CanvasDragDrop;
		public event EventHandler CanvasDragLeave;
		public event EventHandler CanvasZoom;

		/// <summary>
		/// The control the canvas is drawn on; invalidate it to redraw.
		/// </summary>
		public Control ViewPort => viewPort;

		public override bool AllowDrop
		{
			get => viewPort.AllowDrop;
			set => viewPort.AllowDrop = value;
		}

		public Rectangle CanvasDimensions => canvasDimensions;

		public int ZoomPercentage
		{
			get => zoomPercentage;
			set
			{
				// For example, 405 becomes 400. When the clamped value equals the current zoom,
				// nothing moves and no CanvasZoom event is raised.
				int newZoom = Math.Max(MinimumZoomPercentage, Math.Min(MaximumZoomPercentage, value));
				if (newZoom == zoomPercentage)
					return;
				// The canvas point in the middle of the view port stays there.
				var center = GetMiddle(ViewPortBounds);
				// The middle has to be taken before the zoom changes, because ViewPortBounds
				// depends on it. With an 800×600 view port at (0,0) and 100%, the middle is
				// (400,300); at 200% the visible part is 400×300, so CenterOn sets the position to
				// (200,150) before clamping.
				zoomPercentage = newZoom;
				CenterOn(center);
				CanvasZoom?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The canvas point shown in the top left corner of the view port.
		/// </summary>
		public Point ViewPortPosition
		{
			get => viewPortPosition;
			set
			{
				// Clamping comes first so the scroll bars and the redraw both use the corrected
				// position.
				viewPortPosition = Clamp(value);
				UpdateScrollBars();
				viewPort.Invalidate();
			}
		}

		/// <summary>
		/// The part of the canvas the view port shows, in canvas coordinates.
		/// </summary>
		public Rectangle ViewPortBounds => new Rectangle(viewPortPosition, ToCanvas(viewPort.ClientSize));

		/// <summary>
		/// True while a mouse button pressed on the view port is held.
		/// </summary>
		public bool IsDragging { get; private set; }

		public Size HorizontalScrollBarSize => hScrollBar.Visible ? hScrollBar.Size : Size.Empty;

		public Size VerticalScrollBarSize => vScrollBar.Visible ? vScrollBar.Size : Size.Empty;

		public void SetCanvasDimensions(Rectangle dimensions, bool retainViewPort)
		{
			canvasDimensions = dimensions;
			// Either way the position goes through the setter, so a kept position is clamped
			// against the new dimensions; false jumps to the canvas's top-left corner.
			ViewPortPosition = retainViewPort ? viewPortPosition : dimensions.Location;
			// Layout decides again which scroll bars are needed for the new size.
			PerformLayout();
		}

		/// <summary>
		/// The canvas covers every rectangle with the margin around them.
		/// </summary>
		public void DetermineCanvasDimensions(IEnumerable<Rectangle> rectangles, int margin, bool retainViewPort)
		{
			Rectangle? union = null;
			foreach (var rectangle in rectangles)
				union = union.HasValue ? Rectangle.Union(union.Value, rectangle) : rectangle;
			// No rectangles gives an empty rectangle at the origin, which the margin then grows. A
			// margin of 20 gives (-20,-20) with size 40×40.
			var dimensions = union ?? Rectangle.Empty;
			dimensions.Inflate(margin, margin);
			SetCanvasDimensions(dimensions, retainViewPort);
		}

		public void CenterOn(Point canvasPoint)
		{
			var size = ToCanvas(viewPort.ClientSize);
			// Integer halves; the setter clamps the result, so a point near the edge is not
			// exactly centred.
			ViewPortPosition = new Point(canvasPoint.X - size.Width / 2, canvasPoint.Y - size.Height / 2);
		}

		public void CenterOn(Rectangle canvasRectangle) => CenterOn(GetMiddle(canvasRectangle));

		public void ShowContextMenu(ContextMenuStrip menu, Point canvasLocation)
		{
			// The menu takes view port pixels, so the canvas point is converted through the
			// current scroll and zoom.
			menu.Show(viewPort, ToViewPort(canvasLocation));
		}

		/// <summary>
		/// Ctrl with plus or minus zooms in or out, Ctrl+0 goes back to 100%.
		/// </summary>
		public void HandleZoomKeys(object sender, KeyEventArgs e)
		{
			if (!e.Control)
				return;
			switch (e.KeyCode)
			{
				case Keys.Add:
				case Keys.Oemplus:
					// The setter clamps, so at 400% this is a no-op and no CanvasZoom event is
					// raised.
					ZoomPercentage = zoomPercentage + ZoomStep;
					e.Handled = true;
					break;
				case Keys.Subtract:
				case Keys.OemMinus:
					ZoomPercentage = zoomPercentage - ZoomStep;
					e.Handled = true;
					break;
				case Keys.D0:
				case Keys.NumPad0:
					ZoomPercentage = 100;
					e.Handled = true;
					break;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			var client = ClientSize;
			int scrollWidth = SystemInformation.VerticalScrollBarWidth;
			int scrollHeight = SystemInformation.HorizontalScrollBarHeight;
			var canvasSize = ToViewPort(canvasDimensions.Size);
			// Each bar uses up room in the other direction. With a 500×400 client, a 490×450
			// canvas at 100% and 17-pixel bars, the vertical bar is needed (450>400), and that
			// leaves 483 pixels, so the horizontal bar is needed too.
			bool showH = canvasSize.Width > client.Width;
			bool showV = canvasSize.Height > client.Height;
			showH = showH || (showV && canvasSize.Width > client.Width - scrollWidth);
			showV = showV || (showH && canvasSize.Height > client.Height - scrollHeight);
			hScrollBar.Visible = showH;
			vScrollBar.Visible = showV;
			int width = Math.Max(0, client.Width - (showV ? scrollWidth : 0));
			int height = Math.Max(0, client.Height - (showH ? scrollHeight : 0));
			viewPort.SetBounds(0, 0, width, height);
			hScrollBar.SetBounds(0, height, width, scrollHeight);
			vScrollBar.SetBounds(width, 0, scrollWidth, height);
			// Assigned to the field rather than through the property, so layout clamps without
			// invalidating the view port itself.
			viewPortPosition = Clamp(viewPortPosition);
			UpdateScrollBars();
		}

		private void UpdateScrollBars()
		{
			var visible = ToCanvas(viewPort.ClientSize);
			SetScrollBar(hScrollBar, canvasDimensions.Left, canvasDimensions.Right, visible.Width, viewPortPosition.X);
			SetScrollBar(vScrollBar, canvasDimensions.Top, canvasDimensions.Bottom, visible.Height, viewPortPosition.Y);
		}

		private static void SetScrollBar(ScrollBar scrollBar, int minimum, int maximum, int visible, int value)
		{
			scrollBar.Minimum = minimum;
			// Maximum is not reduced by LargeChange, so the largest value WinForms reaches is
			// Maximum−LargeChange+1, which leaves the thumb covering exactly the visible span.
			scrollBar.Maximum = Math.Max(minimum, maximum);
			scrollBar.LargeChange = Math.Max(1, visible);
			scrollBar.SmallChange = Math.Max(1, visible / 10);
			// Setting Value outside Minimum..Maximum would throw ArgumentOutOfRangeException, so
			// it is clamped first.
			scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(scrollBar.Maximum, value));
		}

		/// <summary>
		/// The view port stays on the canvas where the canvas is larger than it.
		/// </summary>
		private Point Clamp(Point position)
		{
			var visible = ToCanvas(viewPort.ClientSize);
			// When the canvas is narrower than the view, Right−visible.Width is below Left and Max
			// picks Left. For a canvas from 0 to 300 shown in 500 units, any x becomes 0.
			int x = Math.Max(canvasDimensions.Left, Math.Min(position.X, canvasDimensions.Right - visible.Width));
			int y = Math.Max(canvasDimensions.Top, Math.Min(position.Y, canvasDimensions.Bottom - visible.Height));
			return new Point(x, y);
		}

		private static Point GetMiddle(Rectangle rectangle) =>
			new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);

		private float Zoom => zoomPercentage / 100f;

		/// <summary>
		/// The result is truncated: 801 pixels at 150% gives 534 canvas units.
		/// </summary>
		private Size ToCanvas(Size size) => new Size((int)(size.Width / Zoom), (int)(size.Height / Zoom));

		private Size ToViewPort(Size size) => new Size((int)(size.Width * Zoom), (int)(size.Height * Zoom));

		/// <summary>
		/// Divides by the zoom, then adds the scroll position. At 200% with the position at
		/// (100,50), pixel (40,20) maps to (120,60), and ToViewPort maps (120,60) back to (40,20).
		/// </summary>
		private Point ToCanvas(Point point) =>
			new Point((int)(point.X / Zoom) + viewPortPosition.X, (int)(point.Y / Zoom) + viewPortPosition.Y);

		private Point ToViewPort(Point point) =>
			new Point((int)((point.X - viewPortPosition.X) * Zoom), (int)((point.Y - viewPortPosition.Y) * Zoom));

		private MouseEventArgs ToCanvas(MouseEventArgs e)
		{
			var location = ToCanvas(e.Location);
			return new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
		}

		private class CanvasViewPort : Control
		{
			private readonly AutoCanvas canvas;

			public CanvasViewPort(AutoCanvas canvas)
			{
				this.canvas = canvas;
				// Double-buffered user painting avoids flicker. Selectable lets the view port take
				// focus, so it receives key events.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				var graphics = e.Graphics;
				// Transforms applied later act first on drawn points, so a canvas point is shifted
				// by the position and then scaled, which matches ToViewPort.
				graphics.ScaleTransform(canvas.Zoom, canvas.Zoom);
				graphics.TranslateTransform(-canvas.viewPortPosition.X, -canvas.viewPortPosition.Y);
				// The clip is passed in canvas coordinates and grown by 2 units to cover the
				// rounding lost in the conversion.
				var clip = new Rectangle(canvas.ToCanvas(e.ClipRectangle.Location), canvas.ToCanvas(e.ClipRectangle.Size) + new Size(2, 2));
				canvas.CanvasPaint?.Invoke(canvas, new PaintEventArgs(graphics, clip));
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				// Taking focus on click is what routes later key presses to this control.
				Focus();
				// Set before the handlers run, so CanvasMouseDown handlers already see IsDragging
				// as true.
				canvas.IsDragging = true;
				base.OnMouseDown(e);
				canvas.CanvasMouseDown?.Invoke(canvas, canvas.ToCanvas(e));
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				canvas.IsDragging = false;
				canvas.CanvasMouseUp?.Invoke(canvas, canvas.ToCanvas(e));
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);
				canvas.CanvasMouseMove?.Invoke(canvas, canvas.ToCanvas(e));
			}

			protected override void OnMouseDoubleClick(MouseEventArgs e)
			{
				base.OnMouseDoubleClick(e);
				canvas.CanvasMouseDoubleClick?.Invoke(canvas, canvas.ToCanvas(e));
			}

			/// <summary>
			/// The wheel scrolls vertically, with Shift horizontally.
			/// </summary>
			protected override void OnMouseWheel(MouseEventArgs e)
			{
				base.OnMouseWheel(e);
				// Dividing by the zoom scrolls the same number of pixels at every zoom: a delta of
				// 120 at 200% moves 60 canvas units, which is 120 pixels. A positive delta, wheel
				// away from the user, moves up or left.
				int step = (int)(e.Delta / canvas.Zoom);
				var position = canvas.viewPortPosition;
				canvas.ViewPortPosition = ModifierKeys.HasFlag(Keys.Shift)
					? new Point(position.X - step, position.Y)
					: new Point(position.X, position.Y - step);
			}

			/// <summary>
			/// Every key, including arrows and Tab, reaches OnKeyDown instead of moving focus.
			/// </summary>
			protected override bool IsInputKey(Keys keyData) => true;

			protected override void OnKeyDown(KeyEventArgs e)
			{
				base.OnKeyDown(e);
				canvas.CanvasKeyDown?.Invoke(canvas, e);
				// The zoom keys act only when no CanvasKeyDown handler marked the key handled.
				if (!e.Handled)
					canvas.HandleZoomKeys(canvas, e);
			}

			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				base.OnKeyPress(e);
				canvas.CanvasKeyPress?.Invoke(canvas, e);
			}

			protected override void OnDragOver(DragEventArgs e)
			{
				base.OnDragOver(e);
				RaiseDrag(canvas.CanvasDragOver, e);
			}

			protected override void OnDragDrop(DragEventArgs e)
			{
				base.OnDragDrop(e);
				RaiseDrag(canvas.CanvasDragDrop, e);
			}

			/// <summary>
			/// The handlers get the drop point in canvas coordinates (WinForms gives it on the screen); the
			/// effect they choose is handed back.
			/// </summary>
			private void RaiseDrag(DragEventHandler handler, DragEventArgs e)
			{
				if (handler == null)
					return;
				// Drag coordinates arrive in screen pixels, so they are made client-relative first
				// and then turned into canvas coordinates.
				var point = canvas.ToCanvas(PointToClient(new Point(e.X, e.Y)));
				var canvasArgs = new DragEventArgs(e.Data, e.KeyState, point.X, point.Y, e.AllowedEffect, e.Effect);
				handler(canvas, canvasArgs);
				// The handlers got a new args object, so their chosen effect has to be copied back
				// for WinForms to see it.
				e.Effect = canvasArgs.Effect;
			}

			protected override void OnDragLeave(EventArgs e)
			{
				base.OnDragLeave(e);
				canvas.CanvasDragLeave?.Invoke(canvas, e);
			}
		}
	}
}
