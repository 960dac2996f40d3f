// The report grid widget (a data set's rows in columns), written from its callers: the widget registry, its form, its columns, zoom info and views.
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
    /// <summary>
    /// A report grid: the rows of a data set in columns, each bound to a column of the data set,
    /// with optional paging, aggregate rows, an export button and a zoom to a page.
    /// </summary>
    [ModelClass("Reports", "BasicReport", SdkName = "Reports$BasicReport")]
    public sealed class BasicReport : ReportWidget, IFormsElementContainer, IHasTexts, IColumnContainer
    {
        public const bool DEFAULT_IS_PAGING_ENABLED = false;
        public const int DEFAULT_PAGE_SIZE = 20;
        public const bool DEFAULT_SHOW_EXPORT_BUTTON = false;

        private readonly UndoAwareList<BasicReportColumn> columns;
        private readonly UndoAwareList<BasicReportAggregate> aggregates;
        private readonly UndoAware<bool> _isPagingEnabled;
        private readonly UndoAware<int> _pageSize;
        private readonly UndoAware<bool> _showExportButton;
        private readonly UndoAware<ReportZoomInfo> _zoomInfo;

        private BasicReport(IWidgetContainer container) : base(container)
        {
            columns = new UndoAwareList<BasicReportColumn>(this);
            aggregates = new UndoAwareList<BasicReportAggregate>(this);
            _isPagingEnabled = new UndoAware<bool>(this, DEFAULT_IS_PAGING_ENABLED);
            _pageSize = new UndoAware<int>(this, DEFAULT_PAGE_SIZE);
            _showExportButton = new UndoAware<bool>(this, DEFAULT_SHOW_EXPORT_BUTTON);
            _zoomInfo = new UndoAware<ReportZoomInfo>(this, null);
        }

        /// <summary>
        /// A new report grid (init) starts with one column and an empty zoom.
        /// </summary>
        public BasicReport(IWidgetContainer container, bool init) : this(container)
        {
            if (init)
            {
                UndoManager.JustDo(this, () =>
                {
                    ZoomInfo = new ReportZoomInfo(this);
                    var column = new BasicReportColumn(this);
                    column.CaptionText.SetEnglishAndDefault("Column");
                    columns.Add(column);
                });
            }
        }

        [ModelProperty("Columns", RetentionType.Always, SdkName = "columns")]
        public IList<BasicReportColumn> Columns => columns;

        // The report grid's column part (BasicReportForm's ColumnContainerFormPart): its widths are relative weights, a zero
        // width hiding the column (BasicReportColumn.Visible), and no width unit is stored, so the unit stays Weight.
        IEnumerable<IColumn> IColumnContainer.Columns => columns;

        bool IColumnContainer.ColumnsHaveCaptions => true;

        UnitEnum IColumnContainer.WidthUnit { get => UnitEnum.Weight; set { } }

        [ModelProperty("Aggregates", RetentionType.Always, SdkName = "aggregates")]
        public IList<BasicReportAggregate> Aggregates => aggregates;

        [ModelProperty("IsPagingEnabled", RetentionType.Always, SdkName = "isPagingEnabled")]
        public bool IsPagingEnabled
        {
            get { return _isPagingEnabled.Value; }
            set { _isPagingEnabled.Value = value; }
        }

        [ModelProperty("PageSize", RetentionType.Always, SdkName = "pageSize")]
        public int PageSize
        {
            get { return _pageSize.Value; }
            set { _pageSize.Value = value; }
        }

        [ModelProperty("ShowExportButton", RetentionType.Always, SdkName = "showExportButton")]
        public bool ShowExportButton
        {
            get { return _showExportButton.Value; }
            set { _showExportButton.Value = value; }
        }

        [ModelProperty("ZoomInfo", RetentionType.Always, SdkName = "zoomInfo")]
        public ReportZoomInfo ZoomInfo
        {
            get { return _zoomInfo.Value; }
            set
            {
                _zoomInfo.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public IDataSet DataSet => DataSetId.Resolve(this);

        public override bool HasTabIndex => false;

        public void CollectTexts(TextOccurrences occurrences)
        {
            foreach (var column in Columns)
            {
                column.CollectTexts(occurrences);
            }
        }

        /// <summary>
        /// Puts column at index: a new column is inserted, one of this grid is moved there.
        /// </summary>
        internal void AddMoveColumn(int index, BasicReportColumn column)
        {
            UndoManager.Do(this, "add report column", () => ElementUtil.InsertChild(this, columns, index, column, true));
        }

        public void RemoveChild(IFormsElement child)
        {
            if (child is BasicReportColumn column)
            {
                var index = columns.IndexOf(column);
                columns.Remove(column);
                // Each aggregate keeps one flag per column, in the columns' order.
                foreach (var aggregate in aggregates.Where(a => index >= 0 && index < a.ApplicablePerColumn.Count))
                {
                    aggregate.ApplicablePerColumn.RemoveAt(index);
                }
            }
        }
    }
}
