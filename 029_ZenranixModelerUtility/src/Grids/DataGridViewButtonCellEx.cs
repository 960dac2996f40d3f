using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    /// <summary>
    /// The cell template of DataGridViewButtonColumnEx; no caller asks more of it than the plain
    /// button cell gives.
    /// </summary>
    public class DataGridViewButtonCellEx : DataGridViewButtonCell
    {
    }
}
