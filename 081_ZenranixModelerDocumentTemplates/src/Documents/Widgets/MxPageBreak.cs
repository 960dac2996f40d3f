/*
 * Defines a page break widget in document templates. It has no properties and contains no drop
 * zones. When placed in a table cell, Check requires that cell to span its entire row. Its height
 * comes from a Windows theme icon and is cached for GetHeight.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Drawing;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "PageBreak", SdkName = "DocumentTemplates$PageBreak")]
    [UIName("Page break")]
    public sealed class MxPageBreak : Widget
    {
        public MxPageBreak(IWidgetContainer container) : base(container)
        {
        }

        protected override string GetNamePrefix()
        {
            return "pageBreak";
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            // The rule applies only inside a table cell; elsewhere only the base checks run. A row
            // with 2 cells where this cell has ColSpan 1 reports CE0428, while a cell count equal
            // to ColSpan passes.
            MxTableCell tableCell = this.Container as MxTableCell;
            if (tableCell != null)
            {
                MxTableRow myRow = tableCell.Container;
                if (myRow.Cells.Count != tableCell.ColSpan)
                {
                    problems.AddError(ProblemDescriptions.CE0428__PAGE_BREAKS_CAN_ONLY_BE_PLACED_IN_TABLE_CELL_IF_THIS_CELL_MERGED_OVER_ENTIRE_ROW)
                        .At(this);
                }
            }
        }

        /// <summary>
        /// Result of the last ComputeHeight; 0 until that first runs.
        /// </summary>
        private int widgetHeight = 0;

        /// <summary>
        /// Ignores graphics and width, so the page break's height depends only on the icon.
        /// </summary>
        internal override int ComputeHeight(Graphics graphics, int width)
        {
            widgetHeight = MxPageBreak.img.Width;
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            return Enumerable.Empty<IDropZone>();
        }
        
        /// <summary>
        /// Windows-only theme icon read on every ComputeHeight.
        /// </summary>
        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        internal static Image img
        {
            get
            {
                return Zenranix.Modeler.Theming.Icons.PageBreak;
            }
        }

        public override string GetHelpPageName()
        {
            return "page-break-document-template";
        }
    }
}
