using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal partial class BestPracticeIsEnabledTreeColumn
    {
        /// <summary>
        /// The row's tick: whether the best practice (or every one of the group) is checked.
        /// Ticking a group row ticks or clears all its children.
        /// </summary>
        private static Control CreateCheckBox()
        {
            var checkBox = new CheckBox();
            checkBox.CheckedBinding.BindDataContext<ITreeItemViewModel>(
                vm => BestPracticeColumnUtil.GetModel(vm)?.IsEnabled ?? false,
                (vm, value) =>
                {
                    // A null value is the indeterminate state; it changes nothing.
                    if (value == null) return;
                    PerformanceBotTreeUtils.SelectOrClearAll(vm.GetNode<BestPracticeTreeItemModel>(), value.Value);
                },
                AddChangeEvent,
                RemoveChangeEvent);
            return new Panel { Content = checkBox, Style = Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_CHECKBOX_PANEL };
        }
    }
}
