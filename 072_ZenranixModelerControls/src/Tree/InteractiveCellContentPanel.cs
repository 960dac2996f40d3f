/*
 * Panel that hosts interactive tree cell content. Its platform handler reports whether the native
 * control is visible, and the public Raise methods let outside code fire the panel's protected
 * mouse events.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    [Handler(typeof(IInteractiveCellContentPanelHandler))]
    public class InteractiveCellContentPanel : Panel
    {
        /// <summary>
        /// Casts the base handler, so the platform handler registered for this panel must implement
        /// the nested interface.
        /// </summary>
        private new IInteractiveCellContentPanelHandler Handler => (IInteractiveCellContentPanelHandler) base.Handler;
        public bool IsNativeControlVisible => Handler.IsNativeControlVisible;

        public new interface IInteractiveCellContentPanelHandler : Panel.IHandler
        {
            bool IsNativeControlVisible { get; }
        }

        public void RaiseMouseDown(MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public void RaiseMouseUp(MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        public void RaiseMouseDoubleClick(MouseEventArgs e)
        {
            OnMouseDoubleClick(e);
        }
    }
}
