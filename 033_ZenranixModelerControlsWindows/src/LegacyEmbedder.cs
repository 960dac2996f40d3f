/*
 * Wraps an Eto control in a WinForms ElementHost so it can sit inside WinForms layouts. The host
 * passes Ctrl+Tab and Ctrl+Shift+Tab up to its WinForms parent instead of keeping them.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using SWF = System.Windows.Forms;
using Control = Eto.Forms.Control;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.Controls.Windows
{
	[Utility.Service]
	public class LegacyEmbedder : ILegacyEmbedder
	{
		public SWF.Control ToWinForms(Control control)
			=> new CtrlTabAllowingElementHost { Child = control.ToNative(true), BackColor = Color.White};

		public class CtrlTabAllowingElementHost : ElementHost
		{
			/// <summary>
			/// LButton (1) and Back (8) combine to 9, the Tab key code, so these constants are
			/// Ctrl+Tab and Ctrl+Shift+Tab.
			/// </summary>
			const Keys CTRL_TAB = Keys.LButton | Keys.Back | Keys.Control;
			const Keys CTRL_SHIFT_TAB = Keys.LButton | Keys.Back | Keys.Shift | Keys.Control;

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				// The enclosing WinForms parent gets these keys through PreProcessMessage; with no
				// parent they are reported as unhandled.
				if (keyData == CTRL_TAB || keyData == CTRL_SHIFT_TAB)
					return Parent != null && Parent.PreProcessMessage(ref msg);
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}
	}
}
