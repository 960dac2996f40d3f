/*
 * Builds the properties form of a table cell: theme controls come before the common ones, and a
 * render-mode radio group comes before the general ones.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    class TableCellForm : CommonForm<TableCell>
    {
        public TableCellForm(TableCell obj)
            : base(obj) { }

        protected override void CollectCommonControls(IGroup grp)
        {
            CollectThemableControls(grp, Element);
            base.CollectCommonControls(grp);
        }

        protected override void CollectGeneralControls(IGroup grp)
        {
            // The radio group reads and writes the cell's RenderMode, with Default as its default
            // value.
            grp.AddRadioButtonsEnum<TableCellRenderModeType>("Render mode", false, null).
            Get(() => Element.RenderMode).
                Set(v => Element.RenderMode = v).
                DefaultValue(TableCellRenderModeType.Default).
                MakeDefaultProperty();
            base.CollectGeneralControls(grp);
        }
    }
}
