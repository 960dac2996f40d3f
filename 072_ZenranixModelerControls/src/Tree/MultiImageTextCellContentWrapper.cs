/*
 * Stack layout that wraps an interactive cell panel, with public Raise methods that fire its
 * protected mouse down and up events from outside code.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    [Handler(typeof(IMultiImageTextCellContentWrapperHandler))]
    public partial class MultiImageTextCellContentWrapper : StackLayout
    {
        public void RaiseMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public void RaiseMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }
    }
}
