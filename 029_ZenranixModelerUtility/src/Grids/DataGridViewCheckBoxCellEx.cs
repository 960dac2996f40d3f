using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    /// <summary>
    /// The cell template of DataGridViewCheckBoxColumnEx; no caller asks more of it than the plain
    /// checkbox cell gives.
    /// </summary>
    public class DataGridViewCheckBoxCellEx : DataGridViewCheckBoxCell
    {
    }
}
