using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// The column a tree shows when it is given no columns of its own: the platform handler draws
    /// each node's icons and label. Mouse events in its cells go to the tree's mouse handler given by
    /// Init, so clicks there select and activate the row.
    /// </summary>
    [Handler(typeof(IDefaultTreeColumnHandler))]
    public class DefaultTreeColumn : Cell, ITreeColumn
    {
        private new IDefaultTreeColumnHandler Handler => (IDefaultTreeColumnHandler)base.Handler;

        public string HeaderText { get; set; } = string.Empty;

        LocalizableString ITreeColumn.HeaderText => HeaderText;

        public bool Resizable { get; set; } = true;

        public bool Editable { get; set; }

        public TreeColumnWidth Width { get; set; }

        public Func<bool> GetVisibility { get; set; } = () => true;

        public void Init(ITreeControlMouseHandler mouseHandler)
        {
            if (mouseHandler == null)
            {
                return;
            }

            Handler.MouseDown += (sender, e) => mouseHandler.OnTreeItemMouseDown(e);
            Handler.MouseUp += (sender, e) => mouseHandler.OnTreeItemMouseUp(e);
            Handler.MouseDoubleClick += (sender, e) => mouseHandler.OnTreeItemMouseDoubleClick(e);
            Handler.MouseMove += (sender, e) => mouseHandler.OnTreeItemMouseMove(e);
            Handler.MouseLeave += (sender, e) => mouseHandler.OnTreeItemMouseLeave(e);
        }

        public new interface IDefaultTreeColumnHandler : Cell.IHandler
        {
            event EventHandler<MouseEventArgs> MouseMove;
            event EventHandler<MouseEventArgs> MouseLeave;
            event EventHandler<MouseEventArgs> MouseDown;
            event EventHandler<MouseEventArgs> MouseUp;
            event EventHandler<MouseEventArgs> MouseDoubleClick;
        }
    }
}
