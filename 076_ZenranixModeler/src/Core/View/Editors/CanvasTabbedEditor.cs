/*
 * Builds the shared frame for editors that draw on a zoomable Canvas: a vertical stack of toolbar,
 * notification bars and the canvas itself. Canvas paint, drag and mouse events are forwarded to
 * virtual hooks, and mouse and drop positions are first converted out of screen pixels using the
 * canvas zoom. Paint passes the wrapped graphics to the abstract OnPaint. If OnPaint throws once,
 * the editor switches into a disabled state and draws an error placeholder from then on.
 * Notification bars are created in the constructor and disposed when the editor closes.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

#nullable disable
namespace Zenranix.Modeler.Core.View.Editors
{
    public abstract class CanvasTabbedEditor : TabbedEditor
    {
        /// <summary>
        /// Filled once in the constructor and disposed in OnClosed, so the bars live exactly as
        /// long as the editor.
        /// </summary>
        private readonly IReadOnlyList<Control> notificationBars;
        public Canvas Canvas { get; }

        
        protected CanvasTabbedEditor(
            IDocument document,
            IGraphicsFactory graphicsFactory,
            IKeysPressedProvider keysPressedProvider,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IDialogs dialogs,
            IModelerSettingsManager modelerSettingsManager,
            IEnumerable<INotificationBarFactory> notificationBarFactories,
            Selection selection = null,
            bool nested = false) 
            : 
            base(document, 
                projectManager, 
                storageUI, 
                toolWindowManager, 
                clipboard, 
                dialogs, 
                modelerSettingsManager, 
                selection, 
                nested)
        {
            Canvas = new Canvas(keysPressedProvider);
            // The canvas has already applied its zoom scale transform and converted the visible
            // rectangle to canvas coordinates, so subclasses draw in unzoomed canvas units.
            Canvas.Paint += (_, paintParams) => Paint(graphicsFactory.Create(paintParams.Graphics), paintParams.VisibleRect);
            Canvas.DragOver += (_, e) => OnDragOver(e);
            Canvas.DragDrop += (_, e) => OnDragDrop(TransformMouseLocation(e));

            //Using these convenient coordinates is only appropriate if the drop happens on the canvas associated with this editor.
            //The transformation won't make any sense for a Drop on one of our notification bars.
            Canvas.Shown += (_, _) => OnShown();
            // Both this subscription and the next fire on KeyDown, in subscription order, so
            // OnCanvasKeyDown runs before OnCanvasKeyPress for the same key.
            Canvas.KeyDown += (_, e) => OnCanvasKeyDown(e);
            Canvas.KeyDown += (_, e) => OnCanvasKeyPress(e);
            Canvas.KeyUp += (_, e) => OnCanvasKeyUp(e);
            Canvas.MouseDoubleClick += (_, e) => OnMouseDoubleClickInternal(e);
            // Mouse down is not transformed here because OnCanvasMouseDownInternal first checks
            // the raw location against the visible area.
            Canvas.MouseDown += (_, e) => OnCanvasMouseDownInternal(e);
            Canvas.MouseEnter += (_, e) => OnCanvasMouseEnter(TransformMouseLocation(e));
            Canvas.MouseLeave += (_, e) => CanvasOnMouseLeave(TransformMouseLocation(e));
            Canvas.MouseMove += (_, e) => OnCanvasMouseMove(TransformMouseLocation(e));
            Canvas.MouseUp += (_, e) => OnCanvasMouseUp(TransformMouseLocation(e));
            
            Canvas.Content.GotFocus += (_, e) => // OnGotFocus doesn't work on the canvas object for some reason, but does for the underlying control. Maybe this is OS dependent..
                OnGotFocus(e);

            // Routes toolbar key presses to the canvas zoom shortcuts, so modifier plus '+', '-'
            // or '0' still zooms while the toolbar holds focus.
            ToolBar.KeyDown += Canvas.HandleZoomKeys;
            
            // Items stack top to bottom in insertion order: toolbar, then each notification bar,
            // then the canvas, which alone expands to fill the remaining height.
            var stackLayout = new StackLayout();
            stackLayout.Items.Add(new StackLayoutItem(ToolBar, HorizontalAlignment.Stretch));
            
            notificationBars = NotificationBarHelper.CreateNotificationBars(notificationBarFactories, Document);
            foreach (var notificationBar in notificationBars)
            {
                stackLayout.Items.Add(new StackLayoutItem(notificationBar, HorizontalAlignment.Stretch));    
            }
            
            stackLayout.Items.Add(new StackLayoutItem(Canvas, HorizontalAlignment.Stretch, expand:true));

            Content = stackLayout;
        }

        protected virtual void OnDragOver(DragEventArgs e)
        {
        }

        protected virtual void OnDragDrop(DragEventArgs e)
        {
        }

        protected void SetCanvasDimensions(RectangleF dimensions, bool retainViewPortPosition)
        {
            // Invoke runs the update synchronously on the UI thread, so the canvas has its new
            // dimensions when this call returns, whichever thread called it.
            Application.Instance.Invoke(() => Canvas.SetCanvasDimensions(dimensions, retainViewPortPosition));
        }

        /// <summary>
        /// Set on the first exception thrown from OnPaint and never cleared, so every later paint
        /// shows the error placeholder instead.
        /// </summary>
        private bool disabled;

        protected void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            if (disabled)
            {
                DrawDisabledView(graphics, visibleRect);
                return;
            }

            // Setting the flag before rethrowing means the exception reaches the caller once,
            // while all following paints take the disabled branch above.
            try
            {
                OnPaint(graphics, visibleRect);
            }
            catch (System.Exception)
            {
                //Prevent the exception from being shown 60 times in a second (every paint)
                disabled = true;
                //If we do not rethrow the exception here, we can't pass it to the ExceptionManager since this method is called
                //from framework code directly which leads to unhandled exceptions.
                throw;
            }
        }

        /// <summary>
        /// Fills the visible area, crosses it with two diagonals, and centres an error message over
        /// a filled box so the lines do not run through the text.
        /// </summary>
        private static void DrawDisabledView(IGraphics graphics, RectangleF visibleRect)
        {
            using var brush = new SolidBrush(ColorScheme.Controls.Common.BackgroundDisabled);
            graphics.FillRectangle(brush, visibleRect);
            
            using var contrastPen = new Pen(ColorScheme.Text.Default, 1f);
            graphics.DrawLine(contrastPen, visibleRect.TopLeft, visibleRect.BottomRight);
            graphics.DrawLine(contrastPen, visibleRect.BottomLeft, visibleRect.TopRight);

            using var stringBrush = new SolidBrush(ColorScheme.Text.Default);
            const string message = "An error occurred while drawing the canvas.";
            LocalizableString translatableMessage = message;
            var font = FontScheme.Normal12px;
            var stringSize = font.MeasureString((string) translatableMessage);
            // Centred by half the leftover space; for a visible width of 800 and text 200 wide,
            // the text starts at X = 300.
            var stringTopLeft = new PointF((visibleRect.Width - stringSize.Width) / 2, (visibleRect.Height - stringSize.Height) / 2);
            var stringBottomRight = new PointF(stringTopLeft.X + stringSize.Width, stringTopLeft.Y + stringSize.Height);
            // Reuses the disabled background brush to blank out the diagonals behind the message.
            graphics.FillRectangle(brush, new RectangleF(stringTopLeft, stringBottomRight));
            
            graphics.DrawString((string) translatableMessage, font, stringBrush, stringTopLeft.X, stringTopLeft.Y);
        }

        protected virtual void OnShown()
        {
        }
        
        /// <summary>
        /// Receives graphics already scaled by the zoom factor and the visible rectangle in canvas
        /// coordinates.
        /// </summary>
        protected abstract void OnPaint(IGraphics graphics, RectangleF visibleRect);
        
        protected virtual void OnCanvasMouseDoubleClick(MouseEventArgs e)
        {
        }

        protected virtual void OnCanvasMouseUp(MouseEventArgs e)
        {
        }

        protected virtual void OnCanvasMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void CanvasOnMouseLeave(MouseEventArgs e)
        {
        }

        protected virtual void OnCanvasMouseEnter(MouseEventArgs e)
        {
        }

        private void OnCanvasMouseDownInternal(MouseEventArgs e)
        {
            // The raw location plus the scroll position gives a content position; presses that
            // fall outside the visible rectangle are dropped before any hook runs.
            var location = Canvas.VisibleRect.Contains((Point) e.Location + Canvas.ScrollPosition);

            if (!location) 
                return;
            
            OnCanvasMouseDown(TransformMouseLocation(e));
        }

        protected virtual void OnCanvasMouseDown(MouseEventArgs e)
        {
        }

        protected virtual void OnCanvasKeyUp(KeyEventArgs e)
        {
        }

        protected virtual void OnCanvasKeyDown(KeyEventArgs e)
        {
        }

        protected virtual void OnCanvasKeyPress(KeyEventArgs e)
        {
        }

        protected virtual void OnSelectButtonClicked()
        {
        }

        /// <summary>
        /// Bars are disposed before base.OnClosed runs, in the same order they were added.
        /// </summary>
        protected override void OnClosed()
        {
            foreach (var notificationBar in notificationBars)
            {
                notificationBar.Dispose();
            }
            
            base.OnClosed();
        }
        
        /// <summary>
        /// Adds the scroll offset and then divides by zoom; at zoom 2 with scroll (200, 0), a click
        /// at (100, 50) becomes (150, 25) in canvas coordinates.
        /// </summary>
        private MouseEventArgs TransformMouseLocation(MouseEventArgs args)
        {
            var location = Canvas.ToViewportCoordinates(args.Location);
            return new MouseEventArgs(args.Buttons, args.Modifiers, location, args.Delta, args.Pressure);
        }
        
        /// <summary>
        /// Only divides by zoom and ignores the scroll offset; at zoom 2 a drop at (100, 50)
        /// becomes (50, 25).
        /// </summary>
        private DragEventArgs TransformMouseLocation(DragEventArgs args)
        {
            var location = Canvas.ToCanvasCoordinates(args.Location);
            return new DragEventArgs(args.Source, args.Data, args.AllowedEffects, location, args.Modifiers, args.Buttons, args.ControlObject);
        }

        public override void Focus()
        {
            Canvas.Focus();
        }

        public void ShowContextMenu(ContextMenu contextMenu)
        {
            Canvas.ShowContextMenu(contextMenu);
        }
        
        private void OnMouseDoubleClickInternal(MouseEventArgs e)
        {
            // A double click with the alternate button is treated as one more mouse down, so the
            // second press still reaches OnCanvasMouseDown; the untransformed args are passed
            // because that method converts them itself.
            if (e.Buttons == MouseButtons.Alternate)
            {
                OnCanvasMouseDownInternal(e);
            }
            else
            {
                OnCanvasMouseDoubleClick(TransformMouseLocation(e));
            }
        }
    }
}
