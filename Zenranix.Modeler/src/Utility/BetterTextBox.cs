using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// A WinForms text box in which Ctrl+A selects all the text, also when it is multi-line (the
    /// plain TextBox does that only on one line).
    /// </summary>
    public class BetterTextBox : TextBox
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.A))
            {
                SelectAll();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
