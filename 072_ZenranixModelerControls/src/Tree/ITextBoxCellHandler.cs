using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The platform handler of a text cell the tree columns build on.
    /// </summary>
    public interface ITextBoxCellHandler : TextBoxCell.IHandler
    {
    }
}
