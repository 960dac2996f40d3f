/*
 * Shows a hand cursor on a tool strip while the mouse is over one of its items. It saves the
 * strip's cursor when the mouse enters and puts it back when the mouse leaves. Dispose only
 * detaches the two handlers.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar
{
    public class ToolStripCursorChanger : IDisposable
    {
        private readonly ToolStripItem tsItem;
        private Cursor prevCursor;

        public ToolStripCursorChanger(ToolStripItem item)
        {
            tsItem = item ?? throw new ArgumentNullException(nameof(item));
            tsItem.MouseEnter += OnMouseEnter;
            tsItem.MouseLeave += OnMouseLeave;
        }

        /// <summary>
        /// The parent is looked up on each event because the item may have moved to another strip
        /// or may have none.
        /// </summary>
        private ToolStrip Parent => tsItem.GetCurrentParent();

        private void OnMouseLeave(object sender, EventArgs e)
        {
            var parent = Parent;
            if (parent == null) return;

            parent.Cursor = prevCursor;
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            var parent = Parent;
            if (parent == null) return;

            prevCursor = parent.Cursor;
            parent.Cursor = Cursors.Hand;

        }

        public void Dispose()
        {
            tsItem.MouseEnter -= OnMouseEnter;
            tsItem.MouseLeave -= OnMouseLeave;
        }
    }
}
