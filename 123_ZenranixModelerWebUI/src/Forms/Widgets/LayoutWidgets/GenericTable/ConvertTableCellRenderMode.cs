/*
 * One-time conversion that maps each table cell's old render mode onto newer settings. A header
 * cell sets IsHeader. A title cell gives a Label in that cell the old Heading2 render mode. A
 * default cell is left unchanged.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.Conversion;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    internal class ConvertTableCellRenderMode : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertTableCellRenderMode"; }
        }

        public override void Convert(IProject project)
        {
            foreach (var tableCell in project.GetAllStorageObjects<TableCell>())
            {
                switch (tableCell.OldRenderMode)
                {
                    case TableCellRenderModeType.Header:
                        tableCell.IsHeader = true;
                        break;

                    case TableCellRenderModeType.Title:
                        // A title cell holding any widget other than a Label is left as it is.
                        var label = tableCell.Widget as Label;
                        if (label != null)
                            label.OldRenderMode = OldLabelRenderMode.Heading2;
                        break;

                    case TableCellRenderModeType.Default:
                        break;

                    // Any unlisted render mode throws, which stops the whole conversion.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
