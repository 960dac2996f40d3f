/*
 * Themed context menu that disposes itself once it closes, so each instance is shown only once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    public class SingleUseContextMenuStrip : ContextMenuStrip
    {
        public SingleUseContextMenuStrip()
        {           
            ImageScalingSize = SizeUtil.DefaultIconSize;
            BackColor = Color.Empty;
            Renderer = new ZenranixToolStripRenderer();
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e) {
			base.OnClosed(e);
            // BeginInvoke defers Dispose to a later message-loop turn, after the close handling in
            // progress has returned.
            this.BeginInvoke(new System.Action(this.Dispose));
		}
    }
}
