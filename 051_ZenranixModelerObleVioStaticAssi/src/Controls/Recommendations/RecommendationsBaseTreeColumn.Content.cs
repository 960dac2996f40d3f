using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations {
    internal abstract partial class RecommendationsBaseTreeColumn {
        /// <summary>
        /// The row's text for this column (GetPropertyValue), styled as a group row or as a
        /// suppressed recommendation where the row is one.
        /// </summary>
        protected virtual Control CreateContent() {
            var label = new Label();
            label.TextBinding.BindDataContext(Binding.Delegate<ITreeItemViewModel, string>(GetText), DualBindingMode.OneWay);
            label.DataContextChanged += (sender, args) => {
                var model = GetModel(label.DataContext as ITreeItemViewModel);
                label.Style = model == null ? null
                    : model.IsGroupRow ? Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_GROUP_ROW
                    : model.Suppressed ? Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_SUPPRESSED
                    : null;
            };
            return label;
        }

        /// <summary>
        /// The marker that tells whether the recommendation is still to be read.
        /// </summary>
        protected static Control CreateToReadIcon() {
            var icon = new ImageView();
            icon.BindDataContext(i => i.Image, Binding.Delegate<ITreeItemViewModel, Eto.Drawing.Image>(vm => GetModel(vm)?.IsToReadImage), DualBindingMode.OneWay);
            return new Panel { Content = icon, Style = Styling.OBLEVIO_STATIC_ASSIST_TREE_STYLE_ICON_PANEL };
        }

        private string GetText(ITreeItemViewModel vm) {
            var model = GetModel(vm);
            return model == null ? string.Empty : GetPropertyValue(model) ?? string.Empty;
        }

        private static RecommendationsTreeItemModel GetModel(ITreeItemViewModel vm) {
            return vm == null ? null : vm.GetNode<RecommendationsTreeItemModel>().Object;
        }
    }
}
