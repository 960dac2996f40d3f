/*
 * Builds the icon and label cells of a project model tree row, each bound to the row's data
 * context. The icon comes from GetIconFor applied to the row's model and the text from the model's
 * Label; GetModel unwraps the node's object for both.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls {
    internal partial class StaticCodeAnalysisProjectModelTreeColumn {
        /// <summary>
        /// The icon of the row's kind of element (GetIconFor).
        /// </summary>
        private StackLayoutItem CreateIcon() {
            var icon = new ImageView();
            // The image binding is one-way, and a null row gives no image without calling
            // GetIconFor.
            icon.BindDataContext(i => i.Image, Binding.Delegate<ITreeItemViewModel, Eto.Drawing.Image>(vm => vm == null ? null : GetIconFor(GetModel(vm))), DualBindingMode.OneWay);
            return new Panel { Content = icon, Style = Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_ICON_PANEL };
        }

        /// <summary>
        /// The element's name.
        /// </summary>
        private static Label CreateLabel() {
            var label = new Label();
            // A null row or a model whose Label is null shows empty text rather than null.
            label.TextBinding.BindDataContext<ITreeItemViewModel>(
                vm => vm == null ? string.Empty : GetModel(vm).Label ?? string.Empty,
                null,
                AddChangeEvent,
                RemoveChangeEvent);
            return label;
        }

        private static StaticCodeAnalysisProjectModelTreeItemModel GetModel(ITreeItemViewModel vm) {
            // Reads the row's node as a StaticCodeAnalysisProjectModelTreeItemModel node and
            // returns the object it holds.
            return vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>().Object;
        }
    }
}
