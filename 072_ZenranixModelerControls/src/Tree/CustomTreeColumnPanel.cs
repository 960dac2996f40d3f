using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The panel that holds one cell of a custom tree column; it hands the cell's mouse events to
    /// the tree's mouse handler given by Init, so clicks in a cell select and activate its row.
    /// </summary>
    [Handler(typeof(ICustomTreeColumnPanelHandler))]
    public class CustomTreeColumnPanel : Panel
    {
        private new ICustomTreeColumnPanelHandler Handler => (ICustomTreeColumnPanelHandler)base.Handler;

        private ITreeControlMouseHandler mouseHandler;

        public bool IsNativeControlVisible => Handler.IsNativeControlVisible;

        /// <summary>
        /// A null handler leaves the panel's mouse events to itself.
        /// </summary>
        public void Init(ITreeControlMouseHandler handler)
        {
            mouseHandler = handler;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseHandler?.OnTreeItemMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseHandler?.OnTreeItemMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            mouseHandler?.OnTreeItemMouseDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mouseHandler?.OnTreeItemMouseMove(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            mouseHandler?.OnTreeItemMouseLeave(e);
        }

        public new interface ICustomTreeColumnPanelHandler : Panel.IHandler
        {
            bool IsNativeControlVisible { get; }
        }
    }
}
