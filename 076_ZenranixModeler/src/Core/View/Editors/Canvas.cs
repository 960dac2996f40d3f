using System;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

#nullable disable
namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Scrollable host whose content is a single Drawable sized to the zoomed model dimensions; the
    /// scroll position is in zoomed (viewport) pixels, canvas coordinates are those divided by
    /// ZoomFactor.
    /// </summary>
    public class Canvas : Scrollable, ICanZoom
    {
        public const float DEFAULT_ZOOM_FACTOR = 1f;
        
        /// <summary>
        /// Every zoom request is clamped to the range 0.1 to 4 before it is applied, whether it
        /// comes from keys, wheel or ZoomTo.
        /// </summary>
        private const float MIN_ZOOM_FACTOR = 0.1f;
        private const float MAX_ZOOM_FACTOR = 4f;
        private const float ZOOM_INCREMENT = 0.1f;

        private readonly IKeysPressedProvider keysPressedProvider;
        private readonly Drawable drawable;

        public event EventHandler<CanvasPaintEventArgs> Paint;
        public event EventHandler<ZoomEventArgs> Zoom;
        public event EventHandler<DragEventArgs> DragOver;
        public event EventHandler<DragEventArgs> DragDrop;
        
        private bool dragViewPort;
        private PointF dragPoint;

        /// <summary>
        /// VisibleRect can throw while the control is not yet set up; painting then gets an empty
        /// visible rect instead of failing.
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

        /// <summary>
        /// The dimensions of the view we want to offer. If we, for example, zoom out so that the <see cref="Dimensions"/> of this 
        /// <see cref="Canvas"/> become larger than its <see cref="Eto.Forms.Container.ClientSize"/>, then we display panning controls 
        /// at the sides of the canvas.
        /// </summary>
        private RectangleF Dimensions { get; set; } = RectangleF.Empty;
        
        public float ZoomFactor { get; set; } = DEFAULT_ZOOM_FACTOR;
        
        public Canvas(IKeysPressedProvider keysPressedProvider)
        {
            this.keysPressedProvider = keysPressedProvider;
            Style = "CanvasStyle";
            
            SizeChanged += (s, e) => UpdateViewPort();
            drawable = new Drawable { CanFocus = true };
            drawable.LoadComplete += (sender, args) =>
            {
                HasVisibleRect = true;
            };
            
            drawable.Paint += (s, e) =>
            {
                // The scale is applied inside a saved transform and undone after the handlers ran,
                // so the zoom never accumulates across paints.
                e.Graphics.SaveTransform();
                SetOptimalImageInterpolationMode(e.Graphics);
                e.Graphics.ScaleTransform(ZoomFactor);
                
                // Handlers receive the visible area in canvas units, e.g. a 800x600 view at zoom 2
                // becomes 400x300.
                var canvasSpaceVisibleRect = ToCanvasCoordinates(SafeVisibleRect);

                Paint?.Invoke(s, new CanvasPaintEventArgs(e.Graphics, canvasSpaceVisibleRect, e.ClipRectangle));
                e.Graphics.RestoreTransform();
            };
            
            drawable.AllowDrop = true;
            drawable.DragOver += (s, e) => DragOver?.Invoke(s, e);
            drawable.DragDrop += (s, e) =>
            {
                DragDrop?.Invoke(s, e);
                // Focus is moved back to the drawable after a drop so the zoom keys keep working.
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
        /// For specific zoom factors, we can apply level-specific interpolation operators.
        /// See: https://docs.microsoft.com/en-us/dotnet/api/system.drawing.imageinterpolationmode?view=netcore-3.1
        /// </summary>
        private void SetOptimalImageInterpolationMode(Graphics graphics)
        {
            // Interpolation by zoom: 0.75 to 1 High, above 1 and below 4 Low, 4 and above None,
            // everything else (below 0.75) Default.
            if (ZoomFactor >= 0.75f && ZoomFactor <= 1f)
            {
                graphics.ImageInterpolation = ImageInterpolation.High;
            }
            else if (ZoomFactor > 1f && ZoomFactor < 4f)
            {
                graphics.ImageInterpolation = ImageInterpolation.Low;
            }
            else if (ZoomFactor >= 4f)
            {
                graphics.ImageInterpolation = ImageInterpolation.None;
            }
            else
            {
                graphics.ImageInterpolation = ImageInterpolation.Default;
            }
        }

        public override Cursor Cursor
        {
            get => base.Cursor;
            set
            {
                // While panning, cursor changes from outside are ignored so the Move cursor stays
                // until the middle button is released.
                if (!dragViewPort)
                {
                    base.Cursor = value;
                }
            }
        }
        
        public override bool HasFocus => drawable.HasFocus;
        public override void Focus()
        {
            drawable.Focus();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only a press of the middle button alone starts panning; combinations with other
            // buttons do not.
            var isMiddleClick = e.Buttons == MouseButtons.Middle;
            if (!isMiddleClick)
            {
                return;
            }

            dragPoint = e.Location;
            dragViewPort = true;
            Cursor = Cursors.Move;
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!dragViewPort)
            {
                return;
            }

            // The offset is taken from the fixed press point, not the previous move, and
            // subtracted so the content follows the pointer.
            var diff = (Point) (e.Location - dragPoint);
            ScrollPosition -= diff;
            //Explicitly setting the cursor ensures that we get a Move pointer once the viewport can actually be moved
            Cursor = Cursors.Move;
        }
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Panning only ends on a middle-button release; other releases leave the drag state
            // untouched.
            var isMiddleClick = e.Buttons == MouseButtons.Middle;
            if (!isMiddleClick)
            {
                return;
            }
            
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
        /// Made internal visibility because handling keyboard events for a Canvas <see cref="Control"/> is not possible in Czero because there is no 
        /// focusable control. As a workaround I created an "external" event referencing our canvas to enable keyboard handling.
        /// The signature of the event handler is made to match the ones used in this class.
        /// </summary>
        internal void HandleZoomKeys(object sender, KeyEventArgs e)
        {
            // Zoom keys only act while the common modifier is held; plus and equal zoom in by 0.1,
            // minus zooms out by 0.1, either 0 key resets to 1.
            if (keysPressedProvider.CommonModifierPressed)
            {
                switch (e.Key)
                {
                    case Keys.Add:
                    case Keys.Equal:
                        ZoomTo(ZoomFactor + ZOOM_INCREMENT);
                        break;
                    case Keys.Subtract:
                    case Keys.Minus:
                        ZoomTo(ZoomFactor - ZOOM_INCREMENT);
                        break;
                    case Keys.Keypad0:
                    case Keys.D0:
                    {
                        ZoomTo(DEFAULT_ZOOM_FACTOR);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// retainViewPortPosition is not used here; an unchanged rectangle returns early so no
        /// layout or repaint is queued.
        /// </summary>
        public void SetCanvasDimensions(RectangleF dimensions, bool retainViewPortPosition)
        {
            if (Dimensions == dimensions)
            {
                return;
            }
            
            Dimensions = dimensions;
            UpdateViewPort();
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            var deltaY = e.Delta.Height;
            
            // Alt on macOS or Shift on Windows turns vertical wheel motion into horizontal panning
            // at 48 pixels per wheel unit.
            var isOtherPanGestureDown = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && e.Modifiers == Keys.Alt ||
                                 RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && e.Modifiers == Keys.Shift;
            
            if (isOtherPanGestureDown)
            {
                var scrollValue = new PointF(ScrollPosition.X - deltaY * 48, ScrollPosition.Y);
                UpdateScrollPosition(scrollValue);
                
                e.Handled = true;
            }
            else if (keysPressedProvider.CommonModifierPressed)
            {
                // One wheel unit changes the zoom by 0.1, e.g. delta 1 at zoom 1.0 gives 1.1,
                // zooming around the pointer location.
                var scaleDelta = deltaY * 0.1f;
                
                var scaleFactor = ZoomFactor + scaleDelta;
                    
                ZoomTo(scaleFactor, e.Location);

                e.Handled = true;
            }
        }

        public void ZoomTo(float newZoomFactor)
        {
            // Keyboard zoom centres on the middle of the visible area, expressed in scrolled
            // drawable pixels.
            var center = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f) + ScrollPosition;
            ZoomTo(newZoomFactor, center);
        }

        private void ZoomTo(float newZoomFactor, PointF zoomCenter)
        {
            var oldZoomFactor = ZoomFactor;
            // Example: at zoom 1 with centre 500 and scroll 200, the centre is 300 from the view's
            // edge; at zoom 2 the centre moves to 1000, so the new scroll is 700 and the point
            // under the centre stays put.
            newZoomFactor = Math.Min(MAX_ZOOM_FACTOR, Math.Max(MIN_ZOOM_FACTOR, newZoomFactor));

            //Old scroll position is needed to calculate the new scroll position with below new zoom factor
            var oldScrollPosition = zoomCenter - ScrollPosition;

            //First we need to determine where we are zooming
            var zoomCenterChange = zoomCenter / oldZoomFactor * newZoomFactor;
            var newScrollPosition = zoomCenterChange - oldScrollPosition;

            ZoomFactor = newZoomFactor;
            // Zoom listeners are notified before the drawable is resized, since the resize is
            // queued.
            Zoom?.Invoke(this, new ZoomEventArgs(ZoomFactor));

            UpdateViewPort(newScrollPosition);
        }

        private void UpdateViewPort(PointF? newScrollPosition = null)
        {
            // An empty size means the control is not laid out yet; updating now would produce
            // wrong drawable sizes.
            if (Size == Size.Empty)
            {
                //happens in various dialogs before it has been loaded resulting in very wrong dimensions
                return;
            }

            var requiredDrawableSize = CalculateRequiredDrawableSize(Dimensions.Size, ZoomFactor);

            //Setting this right after Application.Instance.AsyncInvoke() will cause zoom in OS X to be very jumpy for some reason.
            Application.Instance.InvokeAsync(() =>
            {
                // Resize and scroll run together in the queued callback, so the scroll is clamped
                // against the new drawable size.
                drawable.Size = (Size) ExpandDrawableIfRequired(requiredDrawableSize, ClientSize, RuntimeInformation.IsOSPlatform(OSPlatform.Windows));
                drawable.Invalidate();

                if (newScrollPosition.HasValue)
                {
                    UpdateScrollPosition(newScrollPosition.Value);
                }
            });
        }

        internal SizeF CalculateRequiredDrawableSize(SizeF dimensions, float zoomFactor)
        {
            // Negative dimensions are floored to zero.
            return new SizeF(Math.Max(dimensions.Width * zoomFactor, 0), Math.Max(dimensions.Height * zoomFactor, 0));
        }

        /// <summary>
        /// This makes sure that changes to the Canvas.Dimensions are not slower than changes to the Canvas.ClientSize.
        /// </summary>
        internal SizeF ExpandDrawableIfRequired(SizeF drawableSize, SizeF clientSize, bool expandsAutomatically)
        {
            //On OS X the Drawable's size does not matter for the scrollbars, so we can simply use the desired size.
            if (!expandsAutomatically)
            {
                // When the platform does not expand the drawable, it is grown to at least the
                // client size, so it fills the visible area.
                return new SizeF(Math.Max(drawableSize.Width, clientSize.Width), Math.Max(drawableSize.Height, clientSize.Height));
            }
            
            return drawableSize;
        }

        private void UpdateScrollPosition(PointF newScrollPosition)
        {
            // ClientSize can throw InvalidOperationException, e.g. once the control is gone; the
            // scroll update is then skipped.
            Size clientSize;
            try
            {
                clientSize = ClientSize;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            
            ScrollPosition = (Point) CalculateScrollPosition(newScrollPosition, clientSize, drawable.Size);
        }

        internal PointF CalculateScrollPosition(PointF newScrollPosition, Size clientSize, Size drawableSize)
        {
            //Ensure position does not become negative, which happens on zooomout
            var x = Math.Max(0, newScrollPosition.X);
            var y = Math.Max(0, newScrollPosition.Y);

            //Then ensure position does not become too large, which happens on zoomout
            x = Math.Min(x, drawableSize.Width - clientSize.Width);
            y = Math.Min(y, drawableSize.Height - clientSize.Height);

            //And on zoomin we should left align rather than the canvas disappearing to the right
            if (drawableSize.Width <= clientSize.Width)
            {
                x = 0;
            }

            if (drawableSize.Height <= clientSize.Height)
            {
                y = 0;
            }

            return new PointF(x, y);
        }

        public void ShowContextMenu(ContextMenu contextMenu)
        {
            contextMenu.Show(drawable);
        }

        public void CenterOn(RectangleF entityViewRectangle)
        {
            CenterOn(entityViewRectangle.Center);
        }
        
        public void CenterOn(PointF canvasLocation)
        {
            var newScrollPosition = CalculateScrollPositionForLocation(canvasLocation, ClientSize, ZoomFactor);
            UpdateViewPort(newScrollPosition);
        }
        
        internal PointF CalculateScrollPositionForLocation(PointF canvasLocation, Size clientSize, float zoomFactor)
        {
            // Places the zoomed location in the middle of the view, e.g. point (300,200) at zoom 2
            // in an 800x600 client gives scroll (200,100).
            return (canvasLocation * zoomFactor) - (SizeF) (clientSize / 2);
        }

        public PointF ToCanvasCoordinates(PointF location)
        {
            return ToCanvasCoordinates(location, ZoomFactor);
        }
        internal PointF ToCanvasCoordinates(PointF location, float zoomFactor)
        {
            // */*: For example, when our view port is zoomed in to 200 percent, then we've got a horizontal range of 1000 on a Canvas 500 wide. 
            return location / zoomFactor;
        }

        private RectangleF ToCanvasCoordinates(RectangleF rect)
        {
            return new RectangleF(ToCanvasCoordinates(rect.TopLeft), (SizeF) ToCanvasCoordinates((PointF) rect.Size));
        }
        
        public PointF ToViewportCoordinates(PointF location)
        {
            return ToViewportCoordinates(location, ZoomFactor, ScrollPosition);
        }
        
        /// <summary>
        /// Adds the scroll offset before dividing, so a pointer position in the view maps to model
        /// coordinates; scroll 100 and pointer 50 at zoom 2 gives 75.
        /// </summary>
        internal PointF ToViewportCoordinates(PointF location, float zoomFactor, PointF scrollPosition)
        {
            return ((PointF)(location + scrollPosition) / zoomFactor);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            //Ensure no double click event is fired. The events with the buttons pressed are doubled which is a problem for this Modeler.
            base.OnMouseDoubleClick(e);
            // Marks every double click as handled after base processing so it does not also reach
            // the scroll container.
            e.Handled = true;
        }
    }
}
