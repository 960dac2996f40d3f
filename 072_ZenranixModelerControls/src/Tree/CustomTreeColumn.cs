using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Base of the tree columns whose cells are built from controls: each cell is a
    /// <see cref="CustomTreeColumnPanel"/> holding what CreateTreeItem builds for its row, bound to
    /// the row's view model.
    /// </summary>
    public abstract class CustomTreeColumn : CustomCell, ITreeColumn
    {
        private ITreeControlMouseHandler mouseHandler;

        public virtual string HeaderText { get; set; } = string.Empty;

        LocalizableString ITreeColumn.HeaderText => HeaderText;

        public bool Resizable { get; set; } = true;

        public bool Editable { get; set; }

        public TreeColumnWidth Width { get; set; }

        public Func<bool> GetVisibility { get; set; } = () => true;

        public void Init(ITreeControlMouseHandler handler)
        {
            mouseHandler = handler;
        }

        /// <summary>
        /// Builds the content of one cell; its bindings read from the row's view model.
        /// </summary>
        protected abstract Control CreateTreeItem(ITreeItemViewModel treeItemViewModel);

        protected override Control OnCreateCell(CellEventArgs args)
        {
            var panel = new CustomTreeColumnPanel();
            panel.Init(mouseHandler);
            panel.Content = CreateTreeItem(args.Item as ITreeItemViewModel);
            return panel;
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            if (control != null)
            {
                control.DataContext = args.Item;
            }
            base.OnConfigureCell(args, control);
        }
    }
}
