/*
 * Routes mouse presses on a WPF panel either to its first child layout or to the cell control
 * itself, depending on whether the cursor lies inside that layout's bounds. Both preview handlers
 * take or release mouse capture, convert the WPF event into Eto arguments and mark it handled, so
 * WPF elements under the panel never get the press.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls;
using Point = Eto.Drawing.Point;
using MouseEventArgs = Eto.Forms.MouseEventArgs;

namespace Zenranix.Modeler.UIFramework.Windows
{
    public class InteractiveCellControlHandler : PanelHandler, InteractiveCellControl.IInteractiveCellControlHandler
    {
        public InteractiveCellControlHandler()
        {
            this.Control.PreviewMouseDown += (s, e) =>
            {
                // Capture is taken only when no element already holds it, so capture held
                // elsewhere stays in place. SubTree lets child elements still get input while the
                // button is down.
                if (System.Windows.Input.Mouse.Captured == null)
                {
                    System.Windows.Input.Mouse.Capture(this.Control, CaptureMode.SubTree);
                }

                // MouseLocation is the screen cursor converted into this control's coordinates,
                // which are the coordinates the layout's Bounds is compared in.
                if (this.InnerStackLayout.Bounds.Contains(this.MouseLocation))
                {
                    // The second click of a double click raises only the double-click event, not
                    // another mouse down.
                    if (e.ClickCount == 2)
                    {
                        this.InnerStackLayout.RaiseMouseDoubleClick(GetMouseEventArgs(s, e));
                    }
                    else
                    {
                        this.InnerStackLayout.RaiseMouseDown(GetMouseEventArgs(s, e));
                    }
                }
                else
                {
                    this.InteractiveCellControl.RaiseMouseDown(GetMouseEventArgs(s, e));
                }

                e.Handled = true;
            };

            this.Control.PreviewMouseUp += (s, e) =>
            {
                // Capture is released before routing, whether or not this handler took it on the
                // press.
                this.Control.ReleaseMouseCapture();
                if (this.InnerStackLayout.Bounds.Contains(this.MouseLocation))
                {
                    this.InnerStackLayout.RaiseMouseUp(GetMouseEventArgs(s, e));
                }
                else
                {
                    this.InteractiveCellControl.RaiseMouseUp(GetMouseEventArgs(s, e));
                }

                e.Handled = true;
            };
        }

        private InteractiveCellControl InteractiveCellControl => (InteractiveCellControl)this.Widget;

        /// <summary>
        /// Expects the widget's first item to be an InnerStackLayout; otherwise the cast throws.
        /// </summary>
        private InteractiveCellControl.InnerStackLayout InnerStackLayout => (InteractiveCellControl.InnerStackLayout)InteractiveCellControl.Items[0].Control;

        /// <summary>
        /// A visual with no presentation source is not part of any displayed window.
        /// </summary>
        public bool IsNativeControlVisible => PresentationSource.FromVisual(this.Control) != null;

        private Point MouseLocation => (Point)this.PointFromScreen(Eto.Forms.Mouse.Position);

        private static MouseEventArgs GetMouseEventArgs(object sender, MouseButtonEventArgs mouseButtonEventArgs) =>
            mouseButtonEventArgs.ToEto((IInputElement)sender, mouseButtonEventArgs.ButtonState);
    }
}
