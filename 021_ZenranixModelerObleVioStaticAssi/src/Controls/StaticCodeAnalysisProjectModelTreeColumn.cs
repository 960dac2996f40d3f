/*
 * Draws each row of the project model tree as a horizontal strip of checkbox, icon and selectable
 * label, and maps item kinds to icons. The checkbox is bound through the row's data context to the
 * item model's IsEnabled flag, so toggling it writes straight into the model.
 */
using System;

using Eto.Drawing;
using Eto.Forms;

using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls
{
    internal partial class StaticCodeAnalysisProjectModelTreeColumn : CustomTreeColumn
    {
        /// <summary>
        /// Builds the same three-part layout for every row; the view model argument is not passed
        /// on, because the checkbox reaches its item later through data context binding.
        /// </summary>
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Items =
                {
                    CreateCheckBox(),
                    CreateIcon(),
                    new SelectableTreeColumnPanel {Content = CreateLabel()}
                }
            };
        }

        /// <summary>
        /// Each of the four enum kinds has a case, so the default throw is reached only for a value
        /// cast from outside the enum.
        /// </summary>
        private Image GetIconFor(StaticCodeAnalysisProjectModelTreeItemModel model)
        {
            switch (model.Kind)
            {
                case StaticCodeAnalysisProjectModelTreeItemKind.DomainModel:
                    return EtoIcons.DomainModel;

                case StaticCodeAnalysisProjectModelTreeItemKind.Microflow:
                    return EtoIcons.Microflow;

                case StaticCodeAnalysisProjectModelTreeItemKind.Module:
                    return EtoIcons.Module;

                case StaticCodeAnalysisProjectModelTreeItemKind.Page:
                    return EtoIcons.Page;

                default:
                    throw new InvalidOperationException("Unhandled StaticCodeAnalysisTreeItemKind");
            }
        }

        private static StackLayoutItem CreateCheckBox()
        {
            var checkbox = new CheckBox();
            checkbox.CheckedBinding.BindDataContext<ITreeItemViewModel>(
                vm => vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>().Object.IsEnabled,
                (vm, value) =>
                {
                    // Checked is nullable; a null (indeterminate) state is ignored, so IsEnabled
                    // keeps its last value instead of being reset.
                    if (value != null)
                        vm.GetNode<StaticCodeAnalysisProjectModelTreeItemModel>().Object.IsEnabled = value.Value;
                }
                );
            var panel = new Panel
            {
                Content = checkbox,
                Style = "ObleVioStaticAssistTreeStyleCheckboxPanel"
            };
            return new StackLayoutItem(panel);
        }
    }
}
