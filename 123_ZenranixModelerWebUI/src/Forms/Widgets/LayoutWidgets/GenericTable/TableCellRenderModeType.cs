/*
 * Lists the ways a generic table cell can be rendered in forms.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    [ModelEnum("Forms", "TableCellRenderModeType")]
    public enum TableCellRenderModeType
    {
        Default,
        Header,
        Title
    }
}
