/*
 * Routes WPF mouse presses and releases on a wrapper cell either to its first item, an inner
 * interactive panel, or to the wrapper itself. The choice depends on whether the pointer lies
 * inside that panel's bounds. Preview events are hooked so the decision comes before child
 * elements see the input. The mouse is captured on press and released on release, and each WPF
 * event is converted to Eto arguments before it is raised.
 */
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Tree;
using static Zenranix.Modeler.Controls.Tree.InteractiveCellContentPanel;
using static Zenranix.Modeler.Controls.Tree.MultiImageTextCellContentWrapper;

namespace Zenranix.Modeler.UIFramework.Windows
{
	public class MultiImageTextCellContentWrapperHandler : InteractiveCellContentPanelHandler,
	                                                       IMultiImageTextCellContentWrapperHandler
	{
		public MultiImageTextCellContentWrapperHandler()
		{
			Control.PreviewMouseDown += (s, e) =>
			                                                   {
				                                                   // Capture only when nothing holds the mouse, so the
				                                                   // matching release still reaches this control if the
				                                                   // pointer leaves it, while SubTree keeps children
				                                                   // receiving input.
				                                                   if (System.Windows.Input.Mouse.Captured == null)
				                                                   {
					                                                   System.Windows.Input.Mouse.Capture(Control, CaptureMode.SubTree);
				                                                   }

				                                                   // The hit test uses the current pointer position,
				                                                   // converted to this control's coordinates, not the
				                                                   // position stored in the event.
				                                                   if (InnerContentPanel.Bounds.Contains(MouseLocation))
				                                                   {
					                                                   // A second quick press gives 2 and is raised as a
					                                                   // double click; a third gives 3 and is raised as a
					                                                   // plain press.
					                                                   if (e.ClickCount == 2)
					                                                   {
						                                                   InnerContentPanel.RaiseMouseDoubleClick(GetMouseEventArgs(s, e));
					                                                   }
					                                                   else
					                                                   {
						                                                   InnerContentPanel.RaiseMouseDown(GetMouseEventArgs(s, e));
					                                                   }
				                                                   }
				                                                   else
				                                                   {
					                                                   MultiImageTextCellContentWrapper.RaiseMouseDown(GetMouseEventArgs(s, e));
				                                                   }

				                                                   // Marking the event handled stops ordinary handlers
				                                                   // further along the route from acting on the same
				                                                   // press.
				                                                   e.Handled = true;
			                                                   };

			Control.PreviewMouseUp += (s, e) =>
			                                                 {
				                                                 // This releases only a capture this control holds,
				                                                 // ending the one taken on press.
				                                                 Control.ReleaseMouseCapture();

				                                                 if (InnerContentPanel.Bounds.Contains(MouseLocation))
				                                                 {
					                                                 InnerContentPanel.RaiseMouseUp(GetMouseEventArgs(s, e));
				                                                 }
				                                                 else
				                                                 {
					                                                 MultiImageTextCellContentWrapper.RaiseMouseUp(GetMouseEventArgs(s, e));
				                                                 }

				                                                 e.Handled = true;
			                                                 };
		}

		/// <summary>
		/// The cast assumes Widget is always the wrapper and throws otherwise.
		/// </summary>
		private MultiImageTextCellContentWrapper MultiImageTextCellContentWrapper => (MultiImageTextCellContentWrapper)Widget;

		/// <summary>
		/// The inner panel must be the control of the wrapper's first item: an empty list fails,
		/// and any other control type fails the cast.
		/// </summary>
		private InteractiveCellContentPanel InnerContentPanel
			=> (InteractiveCellContentPanel)MultiImageTextCellContentWrapper.Items[0].Control;

		/// <summary>
		/// Converts the global Eto pointer position from screen coordinates into this control's
		/// local space.
		/// </summary>
		private Point MouseLocation => (Point)PointFromScreen(Eto.Forms.Mouse.Position);

		/// <summary>
		/// Builds the Eto event relative to the element that raised it, carrying the button's
		/// pressed or released state.
		/// </summary>
		private static Eto.Forms.MouseEventArgs GetMouseEventArgs(
			object sender, System.Windows.Input.MouseButtonEventArgs mouseButtonEventArgs)
			=> mouseButtonEventArgs.ToEto((System.Windows.IInputElement)sender, mouseButtonEventArgs.ButtonState);
	}
}
