/*
 * A toolbar entry that renders as a plain separator. It reports itself enabled and has no caption,
 * shortcut or default-button role.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
	public class EtoGridToolSeparator : IEtoGridToolbarItem
	{
        public ToolItem CreateToolStripItem<TObj>(Grid<TObj> grid)
        {
            return new SeparatorToolItem();
        }

        public Result IsEnabled(List<object> selectedObjects)
		{
			// Succeeds for any selection, including an empty list.
			return Result.Success();
		}

        public Keys ShortcutKey => Keys.None;
        public string ShortcutKeyText => "";
        public string Caption => "";
        public bool IsDefaultButton => false;
	}
}
