/*
 * Hosts a scrollable, zoomable drawing surface. An inner Drawable is sized to the content
 * dimensions times the zoom factor. Its paint events are re-raised with the graphics already
 * scaled, so listeners draw in unscaled canvas units. Its drag events are re-raised unchanged.
 * Zoom changes come from ZoomTo, from the common modifier with plus, minus or zero, and from the
 * common modifier with the wheel. Every path clamps the factor, raises Zoom, resizes the drawable
 * and then scrolls so the chosen point stays in place. Middle-button dragging pans the view, a
 * platform-specific modifier turns the wheel into horizontal scrolling, and helper methods convert
 * points between viewport and canvas space.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Platform;
using static System.Math;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
	public class Canvas : Scrollable
	{
		public const float DEFAULT_ZOOM_FACTOR = 1f;
		/// <summary>
		/// The zoom factor is kept between 0.1 and 4 and moves in steps of 0.1 for keys and per
		/// wheel unit.
		/// </summary>
		private const float MIN_ZOOM_FACTOR = .1f;
		private const float MAX_ZOOM_FACTOR = 4f;
		private const float ZOOM_INCREMENT = .1f;
		
		private readonly IPlatformProvider platformProvider;
		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly ICrossPlatformYesNo crossPlatformYesNo;
		private readonly Drawable drawable;
		/// <summary>
		/// True from a middle-button press until the middle button is released; the Cursor override
		/// reads it to block outside cursor changes while panning.
		/// </summary>
		private bool dragViewPort;
		/// <summary>
		/// Pointer location at the middle-button press, in drawable coordinates; each move is
		/// measured against it.
		/// </summary>
		private PointF dragPoint;
		
		/// <summary>
		/// VisibleRect can throw here, so this returns an empty rectangle instead and painting
		/// still goes ahead.
		/// </summary>
		private RectangleF SafeVisibleRect
		{
			get
			{
				try
				{
					return VisibleRect;
				}
				catch
				{
					return RectangleF.Empty;
				}
			}
		}
		
		private float ZoomFactor { get; set; } = DEFAULT_ZOOM_FACTOR;
		private RectangleF Dimensions { get; set; } = RectangleF.Empty;
		public event EventHandler<CanvasPaintEventArgs> Paint;
		public event EventHandler<ZoomEventArgs> Zoom;
		public event EventHandler<DragEventArgs> DragOver;
		public event EventHandler<DragEventArgs> DragDrop;

		public Canvas(IPlatformProvider platformProvider, IKeysPressedProvider keysPressedProvider, ICrossPlatformYesNo crossPlatformYesNo)
		{
			this.platformProvider = platformProvider;
			this.keysPressedProvider = keysPressedProvider;
			this.crossPlatformYesNo = crossPlatformYesNo;
			Style = "CanvasStyle";
			
			// Recomputes the drawable size on every resize, so on platforms without automatic
			// expansion the drawable keeps filling the new client area.
			SizeChanged += (s, e) => UpdateViewPort();
			drawable = new Drawable
			{
				CanFocus = true
			};
			drawable.LoadComplete += (sender, args) => HasVisibleRect = true;
			drawable.Paint += (s, e) =>
			{
				// The zoom scale is applied between SaveTransform and RestoreTransform, so it does
				// not carry over to later drawing on the same graphics.
				e.Graphics.SaveTransform();
				SetOptimalImageInterpolationMode(e.Graphics);
				e.Graphics.ScaleTransform(ZoomFactor);
				// The visible area is divided by the zoom to match the scaled graphics; at zoom 2,
				// (200,100,400,300) becomes (100,50,200,150). The clip rectangle is passed on
				// unchanged.
				var visibleRect = ToCanvasCoordinates(SafeVisibleRect);
				Paint?.Invoke(s, new CanvasPaintEventArgs(e.Graphics, visibleRect, e.ClipRectangle));
				e.Graphics.RestoreTransform();
			};
			// Without AllowDrop the drawable raises no DragOver or DragDrop, and those are
			// re-raised from here.
			drawable.AllowDrop = true;
			drawable.DragOver += (s, e) => DragOver?.Invoke(s, e);
			drawable.DragDrop += (s, e) =>
			{
				DragDrop?.Invoke(s, e);
				// this is a workaround for https://github.com/picoe/Eto/issues/2888
				drawable.Focus();
			};
			drawable.MouseWheel += OnMouseWheel;
			drawable.MouseDown += OnMouseDown;
			drawable.MouseMove += OnMouseMove;
			drawable.MouseUp += OnMouseUp;
			drawable.KeyDown += OnKeyDown;

			Content = drawable;
		}

		private bool HasVisibleRect { get; set; }
		
		/// <summary>
		/// Zoom 0.75 to 1 uses High, above 1 and below 4 uses Default, 4 and above uses None, and
		/// anything below 0.75 uses Low. Since zoom is clamped to 4, None applies only at the
		/// maximum.
		/// </summary>
		private void SetOptimalImageInterpolationMode(Graphics graphics)
		{
			if (ZoomFactor >= .75f && ZoomFactor <= 1f)
			{
				graphics.ImageInterpolation = ImageInterpolation.High;
			}
			else if (ZoomFactor > 1f && ZoomFactor < 4f)
			{
				graphics.ImageInterpolation = ImageInterpolation.Default;
			}
			else if (ZoomFactor >= 4f)
			{
				graphics.ImageInterpolation = ImageInterpolation.None;
			}
			else
			{
				graphics.ImageInterpolation = ImageInterpolation.Low;
			}
		}

		// cursor modifications are ignored in viewport drag mode
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			// The pan handlers set base.Cursor directly, so only outside setters are blocked.
			// OnMouseUp clears the flag before assigning Default, so that assignment goes through.
			set { if (!dragViewPort) base.Cursor = value; }
		}
		
		/// <summary>
		/// Focus and HasFocus are redirected to the drawable because it is the focusable child that
		/// receives the key events.
		/// </summary>
		public override bool HasFocus => drawable.HasFocus;

		public override void Focus()
		{
		    drawable.Focus();
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Only the middle button starts panning; other buttons are left to the other mouse
			// handlers.
			if (e.Buttons != MouseButtons.Middle)
			{
				return;
			}

			dragPoint = e.Location;
			dragViewPort = true;
			base.Cursor = Cursors.Move;
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!dragViewPort)
			{
				return;
			}

			// Pressing at (100,100) and moving to (130,90) gives a delta of (30,-10). Scroll X
			// drops by 30 and Y rises by 10, so the content follows the pointer.
			var delta = (Point) (e.Location - dragPoint);
			ScrollPosition -= delta;
			base.Cursor = Cursors.Move;
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Buttons != MouseButtons.Middle)
			{
				return;
			}

			// The flag is cleared before setting Cursor so that the override accepts the reset to
			// Default.
			dragViewPort = false;
			dragPoint = Point.Empty;
			Cursor = Cursors.Default;
			e.Handled = true;
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			HandleZoomKeys(sender, e);
		}

		/// <summary>
		/// Internal so the editor can also attach it to its toolbar's KeyDown. With the common
		/// modifier held, plus or equals moves zoom from 1 to 1.1, minus or subtract moves it to
		/// 0.9, and zero restores 1.
		/// </summary>
		internal void HandleZoomKeys(object sender, KeyEventArgs e)
		{
			if (keysPressedProvider.CommonModifierPressed) {
				switch (e.Key)
				{
					case Keys.Add:
					case Keys.Equal:
						ZoomTo(ZoomFactor + ZOOM_INCREMENT);
						break;
					case Keys.Minus:
					case Keys.Subtract:
						ZoomTo(ZoomFactor - ZOOM_INCREMENT);
						break;
					case Keys.D0:
					case Keys.Keypad0:
						ZoomTo(DEFAULT_ZOOM_FACTOR);
						break;
				}
			}
		}

		public void SetCanvasDimensions(RectangleF dimensions, bool retainViewPortPosition)
		{
			// Equal dimensions skip the resize and repaint; only the stored value and the viewport
			// update run on a change.
			if (Dimensions == dimensions) {
				return;
			}

			Dimensions = dimensions;
			UpdateViewPort();
		}
		
		private void OnMouseWheel(object sender, MouseEventArgs e)
		{
			// The vertical wheel delta drives both horizontal scrolling and zooming.
			var verticalScrollingDelta = e.Delta.Height;
			// Alt on Mac or Shift on Windows turns the wheel into horizontal scrolling. A delta of
			// 1 moves X 48 pixels left, and the result is clamped by UpdateScrollPosition.
			if
			(
				platformProvider.IsMac && e.Modifiers == Keys.Alt ||
				platformProvider.IsWindows && e.Modifiers == Keys.Shift
			)
			{
				// horizontal scrolling
				UpdateScrollPosition(new PointF(ScrollPosition.X - verticalScrollingDelta * 48, ScrollPosition.Y));
				e.Handled = true;
			}
			else if (keysPressedProvider.CommonModifierPressed)
			{
				// Each wheel unit changes zoom by 0.1, so a delta of -2 at zoom 1 gives 0.8. The
				// zoom is centred on the pointer so the point under it stays fixed.
				var zoomDelta = verticalScrollingDelta * ZOOM_INCREMENT;
				var newZoomFactor = ZoomFactor + zoomDelta;
				ZoomTo(newZoomFactor, e.Location);
				e.Handled = true;
			}
		}

		public void ZoomTo(float newZoomFactor)
		{
			// The viewport centre plus the scroll offset gives the content point in the middle of
			// the view, so key and combo-box zooms keep that point centred.
			var viewPortCenter = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f) + ScrollPosition;
			ZoomTo(newZoomFactor, viewPortCenter);
		}
		
		private void ZoomTo(float newZoomFactor, PointF zoomCenter)
		{
			var oldZoom = ZoomFactor;
			
			// Out-of-range requests are clamped first, so 4.3 becomes 4 and 0.05 becomes 0.1.
			newZoomFactor = Min(MAX_ZOOM_FACTOR, Max(MIN_ZOOM_FACTOR, newZoomFactor));

			// With scroll (100,50), centre (300,200), zoom 1 going to 2: the offset in the view is
			// (200,150) and the centre lands at (600,400), giving new scroll (400,250). The same
			// content point then stays under the pointer.
			var viewportCenter = zoomCenter - ScrollPosition;
			var canvasLocationZoomCenter = zoomCenter / oldZoom * newZoomFactor;
			var newScrollPosition = canvasLocationZoomCenter - viewportCenter;

			ZoomFactor = newZoomFactor;
			// Zoom is raised before the drawable is resized, so listeners see the new factor while
			// the drawable still has its old size.
			Zoom?.Invoke(this, new ZoomEventArgs(ZoomFactor));
			UpdateViewPort(newScrollPosition);
		}
		
		private void UpdateViewPort(PointF? newScrollPosition = default)
		{
			// An empty Size means the control is not laid out yet, so sizing and scrolling are
			// skipped.
			if (Size == Size.Empty)
			{
				return;
			}

			var requiredDrawableSize = CalculateRequiredDrawableSize(Dimensions.Size, ZoomFactor);
			// The Windows flag is passed as expandsAutomatically, so only other platforms pad the
			// drawable to the client size.
			drawable.Size = (Size)ExpandDrawableIfRequired(requiredDrawableSize, ClientSize, platformProvider.IsWindows);
			drawable.Invalidate();

			// Scrolling happens after the resize so the clamping in CalculateScrollPosition sees
			// the new drawable size.
			if (newScrollPosition != null)
			{
				UpdateScrollPosition(newScrollPosition.Value);
			}
		}
		
		internal SizeF CalculateRequiredDrawableSize(SizeF dimensions, float zoomFactor)
		{
			// Dimensions 500x300 at zoom 1.5 give 750x450; negative results become 0.
			return new SizeF(Max(dimensions.Width * zoomFactor, 0f), Max(dimensions.Height * zoomFactor, 0f));
		}
		
		internal SizeF ExpandDrawableIfRequired(SizeF drawableSize, SizeF clientSize, bool expandsAutomatically)
		{
			// With no automatic expansion, a required size of 200x100 in a 400x300 client becomes
			// 400x300.
			return expandsAutomatically
				? drawableSize
				: new SizeF(Max(drawableSize.Width, clientSize.Width), Max(drawableSize.Height, clientSize.Height));
		}
		
		private void UpdateScrollPosition(PointF newScrollPosition)
		{
			Size clientSize;
			try
			{
				clientSize = ClientSize;
			}
			catch (InvalidOperationException)
			{
				// this happens if the control is not visible anymore
				return;
			}

			ScrollPosition = (Point) CalculateScrollPosition(newScrollPosition, clientSize, drawable.Size);
		}
		
		internal PointF CalculateScrollPosition(PointF newScrollPosition, Size clientSize, Size drawableSize)
		{
			// Drawable 1000x800 in a 400x300 client with a request of (700,-20) gives (600,0).
			// Each axis is clamped to 0 and to the drawable size minus the client size.
			var clippedScrollPosition = newScrollPosition;
			clippedScrollPosition.X = Max(0, clippedScrollPosition.X);
			clippedScrollPosition.Y = Max(0, clippedScrollPosition.Y);
			
			clippedScrollPosition.X = Min(clippedScrollPosition.X, drawableSize.Width - clientSize.Width);
			clippedScrollPosition.Y = Min(clippedScrollPosition.Y, drawableSize.Height - clientSize.Height);
			
			// When the drawable fits within the client along an axis, the upper bound is zero or
			// negative, so that axis is reset to 0.
			if (drawableSize.Width <= clientSize.Width)
			{
				clippedScrollPosition.X = 0;
			}
			if (drawableSize.Height <= clientSize.Height)
			{
				clippedScrollPosition.Y = 0;
			}

			return clippedScrollPosition;
		}

		public void ShowContextMenu(ContextMenu contextMenu)
		{
			// The menu is anchored to the drawable rather than to the scrollable.
			contextMenu.Show(drawable);
		}

		public void CenterOn(RectangleF entityViewRectangle)
		{
			// Centres on the middle point of the rectangle, given in canvas units.
			CenterOn(entityViewRectangle.Center);
		}

		public void CenterOn(PointF canvasLocation)
		{
			var scrollPositionForLocation = CalculateScrollPositionForLocation(canvasLocation, ClientSize, ZoomFactor);
			UpdateViewPort(scrollPositionForLocation);
		}
		
		internal PointF CalculateScrollPositionForLocation(PointF canvasLocation, Size clientSize, float zoomFactor)
		{
			// Canvas point (500,400) at zoom 2 in a 400x300 client gives (1000,800) - (200,150) =
			// (800,650). The result is clamped later by UpdateViewPort.
			return canvasLocation * zoomFactor - clientSize / 2;
		}
		
		public PointF ToCanvasCoordinates(PointF location) => ToCanvasCoordinates(location, ZoomFactor);
		
		/// <summary>
		/// Divides by the zoom only, with no scroll offset; (300,100) at zoom 2 gives (150,50).
		/// </summary>
		internal PointF ToCanvasCoordinates(PointF location, float zoomFactor) => location / zoomFactor;
		
		/// <summary>
		/// Both the corner and the size are divided by the zoom.
		/// </summary>
		private RectangleF ToCanvasCoordinates(RectangleF rect) => new RectangleF(
			ToCanvasCoordinates(rect.TopLeft),
			(SizeF)ToCanvasCoordinates((PointF)rect.Size)
		);
		
		public PointF ToViewportCoordinates(PointF location)
		{
			return ToViewportCoordinates(location, ZoomFactor, ScrollPosition);
		}
		
		internal PointF ToViewportCoordinates(PointF location, float zoomFactor, PointF scrollPosition)
		{
			// Adds the scroll offset, then divides by the zoom; (100,40) with scroll (200,60) at
			// zoom 2 gives (150,50).
			return (location + scrollPosition) / zoomFactor;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// On the legacy UI the mouse location is stored before base handling, and a left click
			// is issued at that stored location afterwards; the event is marked handled in
			// between.
			if (crossPlatformYesNo.IsLegacyUI)
			{
				Win32InputInterop.StoreMouseLocation();
			}

			base.OnMouseDoubleClick(e);
			e.Handled = true;

			if (crossPlatformYesNo.IsLegacyUI)
			{
				Win32InputInterop.LeftClickMouseAtStoredLocation();
			}
		}
	}
}
