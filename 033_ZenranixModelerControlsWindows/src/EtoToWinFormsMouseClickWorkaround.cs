/*
 * Releases any mouse capture held by a WPF context menu, then calls
 * Win32InputInterop.ClickMouseAtCurrentLocation only when no WPF element lies directly under the
 * pointer.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Windows
{
	[Service]
	class EtoToWinFormsMouseClickWorkaround : IEtoToWinFormsMouseClickWorkaround
	{
		public void MouseClickWorkAround()
		{
			if (Mouse.Captured is global::System.Windows.Controls.ContextMenu captured)
			{
				captured.ReleaseMouseCapture();
			}
			if (Mouse.DirectlyOver != null)
			{
				return;
			}
			Win32InputInterop.ClickMouseAtCurrentLocation();
		}
	}
}
