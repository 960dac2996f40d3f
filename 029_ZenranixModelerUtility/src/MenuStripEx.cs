/*
 * A menu strip with dpi-scaled default icons and two message tweaks in WndProc. It can ignore
 * message 0x0200 while the top-level window lacks focus, and with ClickThrough on it changes a
 * reply of 2 to message 0x0021 into 1.
 */
using Zenranix.Modeler.Theming;
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility {
	public class MenuStripEx : MenuStrip {

        public bool ClickThrough { get; set; } = true;

		public MenuStripEx() {
            ImageScalingSize = SizeUtil.DefaultIconSize;
		}

		public bool SuppressHighlighting { get; set; }

		/// <summary>
		/// TopLevelControl is read only when SuppressHighlighting is on, so the strip must then be
		/// hosted in a top-level control.
		/// </summary>
		protected override void WndProc(ref Message m) {
			//https://stackoverflow.com/questions/22367577/disable-highlighting-of-menuitems-in-toolstrip-if-it-doesnt-have-focus
			if (m.Msg == 0x0200 && this.SuppressHighlighting && !this.TopLevelControl.ContainsFocus) {
				return;
			}
			base.WndProc(ref m);

            // The reply is rewritten only after the base handler has set it.
            if (m.Msg == 0x0021 && this.ClickThrough)
            {
                if(m.Result == (IntPtr)(2))
                {
                    m.Result = (IntPtr)(1);
                }
            }                
        }
	}
}
