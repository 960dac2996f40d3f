using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// The "Show" drop-down of the status tool strip: one check item per status filter. Clicking an
    /// item toggles it; no checked item means that nothing is filtered out.
    /// </summary>
    public class FilterMenuItem : ToolStripDropDownButton
    {
        public event Action OnCheckedChanged;

        public IEnumerable<ToolStripMenuItem> CheckedButtons => DropDownItems.OfType<ToolStripMenuItem>().Where(item => item.Checked);

        public void Init(IList<ToolStripMenuItem> items)
        {
            DropDownItems.Clear();
            foreach (var item in items)
            {
                item.CheckOnClick = true;
                item.CheckedChanged += delegate { OnCheckedChanged?.Invoke(); };
                DropDownItems.Add(item);
            }
        }
    }
}
