/*
 * Turns WPF preview mouse-down and mouse-up on the panel's control into Eto mouse-down,
 * double-click and mouse-up callbacks. Each one it forwards is marked handled so nested elements
 * don't also react. Presses over a CheckBox or HandledEtoLabel are left alone so those controls
 * keep their own handling. Mouse-down takes subtree capture when nothing holds it and mouse-up
 * releases it, so the up event still reaches the panel after the pointer leaves.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.Windows.Buttons;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
	[PlatformHandler(typeof(CustomTreeColumnPanel.ICustomTreeColumnPanelHandler))]
	public class CustomTreeColumnPanelHandler : PanelHandler, CustomTreeColumnPanel.ICustomTreeColumnPanelHandler
	{
		public bool IsNativeControlVisible => PresentationSource.FromVisual(Control) != null;

		public CustomTreeColumnPanelHandler()
		{
			Control.PreviewMouseDown += (s, e) =>
			{
				if (Mouse.Captured == null)
				{
					Mouse.Capture(Control, CaptureMode.SubTree);
				}

				if (GetObjectUnderMouse() is System.Windows.Controls.CheckBox || GetObjectUnderMouse() is HandledEtoLabel)
				{
					return;
				}

				// ClickCount 2 sends a double-click instead of a down, so a double click yields
				// one down callback, then one double-click callback.
				if (e.ClickCount == 2)
				{
					Callback.OnMouseDoubleClick(Widget, GetMouseEventArgs(s, e));
				}
				else
				{
					Callback.OnMouseDown(Widget, GetMouseEventArgs(s, e));
				}
				e.Handled = true;
			};
			Control.PreviewMouseUp += (s, e) =>
			{
				Control.ReleaseMouseCapture();

				if (GetObjectUnderMouse() is System.Windows.Controls.CheckBox || GetObjectUnderMouse() is HandledEtoLabel)
				{
					return;
				}

				// Releasing outside the control fires no mouse-up callback, yet the event is still
				// marked handled.
				if (Control.IsMouseOver)
				{
					Callback.OnMouseUp(Widget, GetMouseEventArgs(s, e));
				}

				e.Handled = true;
			};
		}

		/// <summary>
		/// Climbs from the element under the pointer to the nearest CheckBox, HandledEtoLabel or
		/// EtoDataGrid. Content elements such as Runs are first lifted through their logical Parent
		/// until a Visual is reached, since VisualTreeHelper only walks visuals. It returns null if
		/// the walk runs off the tree.
		/// </summary>
		static DependencyObject GetObjectUnderMouse()
		{
			DependencyObject reference = Mouse.DirectlyOver as DependencyObject;
			while (reference != null && !(reference is Visual))
			{
				reference = (reference as FrameworkContentElement)?.Parent;
			}

			while (reference is Visual && !(reference is System.Windows.Controls.CheckBox) && !(reference is HandledEtoLabel) && !(reference is EtoDataGrid))
			{
				reference = VisualTreeHelper.GetParent(reference);
			}

			return reference;
		}

		static Eto.Forms.MouseEventArgs GetMouseEventArgs(object sender, MouseButtonEventArgs mouseButtonEventArgs) => mouseButtonEventArgs.ToEto((IInputElement) sender, mouseButtonEventArgs.ButtonState);
	}
}
