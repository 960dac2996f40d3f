/*
 * Draws each project-element row as a horizontal strip of a checkbox, an icon and a selectable
 * label. The checkbox is two-way bound to the row model's IsEnabled. Checking or clearing it
 * pushes the same value down the node's whole subtree. The model's BindingPropertyChanged event
 * tells the checkbox when to re-read its value.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls {
    internal partial class StaticCodeAnalysisProjectModelTreeColumn : CustomTreeColumn {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel) {
            return new StackLayout {
                Orientation = Orientation.Horizontal,
                Items = { CreateCheckBox(), CreateIcon(), new SelectableTreeColumnPanel { Content = CreateLabel() } }
            };
        }

        /// <summary>
        /// Domain models, microflows, modules and pages get their own icons. Nanoflows reuse the
        /// microflow icon and snippets the page icon. Any other value throws
        /// InvalidOperationException.
        /// </summary>
        private Eto.Drawing.Image GetIconFor(StaticCodeAnalysisProjectModelTreeItemModel model) {
            return model.TypeOfElement switch {
                TypeOfElement.DomainModel => EtoIcons.DomainModel,
                TypeOfElement.Microflow => EtoIcons.Microflow,
                TypeOfElement.Nanoflow => EtoIcons.Microflow,
                TypeOfElement.Module => EtoIcons.Module,
                TypeOfElement.Page => EtoIcons.Page,
                TypeOfElement.Snippet => EtoIcons.Page,
                _ => throw new System.InvalidOperationException("Unhandled StaticCodeAnalysisTreeItemKind")
            };
        }

        /// <summary>
        /// The Panel is returned as a StackLayoutItem through Eto's implicit conversion from
        /// Control.
        /// </summary>
        private static StackLayoutItem CreateCheckBox() {
            var checkBox = new CheckBox();
            checkBox.CheckedBinding.BindDataContext<ITreeItemViewModel>(
                vm => GetCheckBoxValue(vm),
                (vm, value) => SetCheckBoxValue(value, vm),
                (vm, handler) => AddChangeEvent(vm, handler),
                (vm, handler) => RemoveChangeEvent(vm, handler));
            const string STYLE = "ObleVioStaticAssistTreeStyleCheckboxPanel";
            var panel = new Panel { Content = checkBox, Style = STYLE };
            return panel;
        }

        private static bool GetCheckBoxValue(ITreeItemViewModel vm) {
            var recommendationsTreeViewModel = vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>();
            return recommendationsTreeViewModel.Object.IsEnabled;
        }

        /// <summary>
        /// A null (indeterminate) checkbox state is ignored. Otherwise the value goes to this node
        /// and every descendant.
        /// </summary>
        private static void SetCheckBoxValue(bool? value, ITreeItemViewModel vm) {
            if (value == null) return;
            PerformanceBotTreeUtils.SelectOrClearAll(vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>(), value.Value);
        }

        /// <summary>
        /// The model forwards every PropertyChanged to BindingPropertyChanged, so subscribing here
        /// refreshes the checkbox on any property change.
        /// </summary>
        private static void AddChangeEvent(ITreeItemViewModel vm, System.EventHandler<System.EventArgs> handler) {
            vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>().Object.BindingPropertyChanged += handler;
        }

        private static void RemoveChangeEvent(ITreeItemViewModel vm, System.EventHandler<System.EventArgs> handler) {
            vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>().Object.BindingPropertyChanged -= handler;
        }
    }
}
