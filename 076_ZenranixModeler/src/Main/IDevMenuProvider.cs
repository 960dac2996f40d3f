/*
 * Declares a provider that creates Windows Forms tool strip items on request.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zenranix.Modeler.Main
{
    [RegisterAll]
    public interface IDevMenuProvider
    {
        IEnumerable<ToolStripItem> CreateItems();
    }
}
