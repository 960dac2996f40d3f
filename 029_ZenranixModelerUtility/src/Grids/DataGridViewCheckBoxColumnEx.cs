/*
 * Check box column that builds each new cell from a DataGridViewCheckBoxCellEx template.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    public class DataGridViewCheckBoxColumnEx : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoxColumnEx()
        {
            CellTemplate = new DataGridViewCheckBoxCellEx();
        }
    }
}
