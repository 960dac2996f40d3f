/*
 * Builds the enabled column of the best-practice tree by placing the checkbox from CreateCheckBox
 * in a row-styled panel, and lets callers attach or detach handlers on the row model's change
 * event.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    internal partial class BestPracticeIsEnabledTreeColumn : CustomTreeColumn
    {
        protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
        {
            return BestPracticeColumnUtil.CreatePanelStyledPerRow(CreateCheckBox());
        }
        
        /// <summary>
        /// Subscribes the handler to BindingPropertyChanged on the item's
        /// BestPracticeTreeItemModel; RemoveChangeEvent needs the same handler instance to undo it.
        /// </summary>
        private static void AddChangeEvent(ITreeItemViewModel vm, EventHandler<EventArgs> handler)
        {
            vm.GetNode<BestPracticeTreeItemModel>().Object.BindingPropertyChanged += handler;
        }

        private static void RemoveChangeEvent(ITreeItemViewModel vm, EventHandler<EventArgs> handler)
        {
            vm.GetNode<BestPracticeTreeItemModel>().Object.BindingPropertyChanged -= handler;
        }
    }
}
