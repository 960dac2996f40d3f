using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The renderer of the WinForms tool strips and context menus of this part (ToolStripEx,
    /// SingleUseContextMenuStrip): the professional renderer with square edges. Written from its
    /// callers, in the plainest working form.
    /// </summary>
    public class ZenranixToolStripRenderer : ToolStripProfessionalRenderer
    {
        public ZenranixToolStripRenderer()
        {
            RoundedEdges = false;
        }
    }
}
