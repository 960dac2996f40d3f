using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    /// <summary>
    /// Builds the cells of the best practice tree. Every cell sits in a panel styled after its row:
    /// group rows get the group row style, the other rows none.
    /// </summary>
    internal static class BestPracticeColumnUtil
    {
        public static Panel CreatePanelStyledPerRow(Control content)
        {
            var panel = new Panel { Content = content };
            panel.DataContextChanged += (sender, args) =>
            {
                var model = GetModel(panel.DataContext as ITreeItemViewModel);
                panel.Style = model != null && model.IsGroupRow ? Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW : null;
            };
            return panel;
        }

        /// <summary>
        /// The item model of a row, or null while the cell has no row.
        /// </summary>
        public static BestPracticeTreeItemModel GetModel(ITreeItemViewModel vm)
        {
            return vm == null ? null : vm.GetNode<BestPracticeTreeItemModel>().Object;
        }

        public static void AddChangeEvent(ITreeItemViewModel vm, EventHandler<EventArgs> handler)
        {
            vm.GetNode<BestPracticeTreeItemModel>().Object.BindingPropertyChanged += handler;
        }

        public static void RemoveChangeEvent(ITreeItemViewModel vm, EventHandler<EventArgs> handler)
        {
            vm.GetNode<BestPracticeTreeItemModel>().Object.BindingPropertyChanged -= handler;
        }

        /// <summary>
        /// A label showing the given text of the row's item model, updated when the model changes.
        /// </summary>
        public static Label CreateLabel(Func<BestPracticeTreeItemModel, string> getText)
        {
            var label = new Label();
            label.TextBinding.BindDataContext<ITreeItemViewModel>(
                vm => getText(GetModel(vm)) ?? string.Empty,
                null,
                AddChangeEvent,
                RemoveChangeEvent);
            return label;
        }
    }
}
