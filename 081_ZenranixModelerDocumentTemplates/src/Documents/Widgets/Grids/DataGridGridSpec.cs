/*
 * Adds a Weights text box to the appearance controls that data grids inherit.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    internal class DataGridGridSpec : MxGridGridSpec<MxDataGrid>
    {
        public DataGridGridSpec(MxDataGrid widget) : base(widget) {}

        protected override void AddAppearanceControls(GroupBoxSpec appearanceGrp)
        {
            base.AddAppearanceControls(appearanceGrp);
            // Weights are shown as a semicolon list, so weights 30 and 70 read as "30;70". An edit
            // is parsed back into the same list by ColumnWeightsUtil inside one undoable property
            // step.
            appearanceGrp.AddTextBox("Weights").Get(() => string.Join(";", widget.Weights.Select(i => i.ToString()))).Set(v =>
                UndoManager.PropDo(widget, "weights", () => ColumnWeightsUtil.UpdateWithString(widget.Weights, v)));
        }
    }
}
