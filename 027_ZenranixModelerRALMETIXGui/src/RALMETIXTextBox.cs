/*
 * Text box that handles Ctrl+A as select-all and Ctrl+Z as undo itself, consuming Ctrl+Z even when
 * nothing can be undone.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.RALMETIXGui
{
	public class RALMETIXTextBox : TextBox
	{
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.A))
			{
				SelectAll();
				return true;
			}
			if (keyData == (Keys.Control | Keys.Z))
			{
				if (CanUndo)
					Undo();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
