/*
 * Legacy table cell stored as Forms "TableCell" inside a TableRow. It extends OldDropZone with
 * stored span, render mode, class and style values.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    [ModelClass("Forms", "TableCell")]
    public class OldTableCell : OldDropZone
    {
        public OldTableCell(TableRow container) : base(container)
        {
        }

        #region Modeler properties

        /// <summary>
        /// ColSpan and RowSpan are plain ints with no range check here, so any value, including
        /// zero or a negative one, is stored as given.
        /// </summary>
        [ModelProperty("ColSpan", RetentionType.StoreInDatabase)]
        public int ColSpan { get; set; }


        [ModelProperty("RowSpan", RetentionType.StoreInDatabase)]
        public int RowSpan { get; set; }

        [ModelProperty("IsPartOfSpan", RetentionType.StoreInDatabase)]
        public bool IsPartOfSpan { get; set; }

        [ModelProperty("RenderMode", RetentionType.StoreInDatabase)]
        public TableCellRenderModeType RenderMode { get; set; }

        [ModelProperty("Class", RetentionType.StoreInDatabase)]
        public string Class { get; set; }

        [ModelProperty("Style", RetentionType.StoreInDatabase)]
        public string Style { get; set; }
        #endregion
    }
}
