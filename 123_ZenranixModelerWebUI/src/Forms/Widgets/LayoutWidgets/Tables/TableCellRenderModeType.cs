/*
 * Three render modes for a table cell; Default comes first, so it is value 0 and the value of any
 * unset field.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
    [ModelEnum("Forms", "TableCellRenderModeType")]
    public enum TableCellRenderModeType
    {
        Default,
        Header,
        Title
    }
}
