/*
 * Themed tool strip held at a dpi-scaled height of 28 pixels, with the same message tweaks as
 * MenuStripEx. It can ignore message 0x0200 while the top-level window lacks focus, and with
 * ClickThrough on it turns a reply of 2 to message 0x0021 into 1.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility {
	public class ToolStripEx : ToolStrip {

		public bool ClickThrough { get; set; } = true;

		public ToolStripEx() {
			ImageScalingSize = SizeUtil.DefaultIconSize;
			// AutoSize is off so the strip keeps the height set here instead of fitting its items.
			AutoSize = false;
			Height = DpiUtil.DpiAware(28);
			Padding = Theming.DpiUtil.DpiAware(new Padding(3, 2, 3, 2));

			Renderer = new ZenranixToolStripRenderer();

			// Any size change, including one from layout or docking, snaps the height back to the
			// scaled 28.
			this.SizeChanged += (s, e) => {
				Height = DpiUtil.DpiAware(28);
			};
		}

        public bool SuppressHighlighting { get; set; }

		protected override void WndProc(ref Message m) {
			//https://stackoverflow.com/questions/22367577/disable-highlighting-of-menuitems-in-toolstrip-if-it-doesnt-have-focus
			if (m.Msg == 0x0200 && this.SuppressHighlighting && !this.TopLevelControl.ContainsFocus) {
				return;
			}
			base.WndProc(ref m);
			
			if(m.Msg == 0x0021 && this.ClickThrough)
			{
			    if(m.Result == (IntPtr)(2))
			    {
			         m.Result = (IntPtr)(1);
			    }
			}
		}
	}
}
