using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// The editor's rich text box: its paragraph alignment as a TextAlign, and BeginUpdate/EndUpdate
    /// around a series of changes (recolouring), after which it is redrawn once.
    /// </summary>
    public class RicherTextBox : RichTextBox
    {
        private int updateDepth;

        /// <summary>
        /// The alignment of the selected paragraphs. Justify is shown left aligned, as a WinForms
        /// rich text box does not justify.
        /// </summary>
        public new TextAlign SelectionAlignment
        {
            get
            {
                switch (base.SelectionAlignment)
                {
                    case HorizontalAlignment.Right: return TextAlign.Right;
                    case HorizontalAlignment.Center: return TextAlign.Center;
                    default: return TextAlign.Left;
                }
            }
            set
            {
                switch (value)
                {
                    case TextAlign.Right: base.SelectionAlignment = HorizontalAlignment.Right; break;
                    case TextAlign.Center: base.SelectionAlignment = HorizontalAlignment.Center; break;
                    default: base.SelectionAlignment = HorizontalAlignment.Left; break;
                }
            }
        }

        /// <summary>
        /// Stops redrawing until the matching EndUpdate; calls nest.
        /// </summary>
        public void BeginUpdate()
        {
            if (updateDepth++ == 0)
            {
                SuspendLayout();
            }
        }

        public void EndUpdate()
        {
            if (updateDepth == 0)
            {
                return;
            }
            if (--updateDepth == 0)
            {
                ResumeLayout();
                Invalidate();
            }
        }
    }
}
