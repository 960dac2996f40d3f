using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids.Cells
{
    internal partial class HighlightingTextBoxCell
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface IHighlightingTextBoxCellHandler : TextBoxCell.IHandler
        {
        }
    }
}
