/*
 * Button column that builds each new cell from a DataGridViewButtonCellEx template.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    public class DataGridViewButtonColumnEx : DataGridViewButtonColumn
    {
        public DataGridViewButtonColumnEx()
        {
            CellTemplate = new DataGridViewButtonCellEx();
        }
    }
}
