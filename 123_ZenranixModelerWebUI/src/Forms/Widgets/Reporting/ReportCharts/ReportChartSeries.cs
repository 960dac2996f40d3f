/*
 * Models one series of a report chart: a translatable caption and the name of the data set column
 * it plots, owned by a ReportChart. The public constructor sets the caption's English and default
 * text and the column in one JustDo block. Check validates the series against the parent chart's
 * data set. The explicit IFormsElement.Container lets generic forms code read and set the owning
 * chart.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts
{
    [ModelClass("Reports", "ReportChartSeries", SdkName = "Reports$ReportChartSeries")]
    [SelectableElement]
    public sealed class ReportChartSeries : DocumentObject<ReportChart>, IHasTexts, IFormsElement
    {
        public const string DEFAULT_DATA_SET_COLUMN = "";

        private Text captionText;
        private readonly UndoAware<string> _dataSetColumn;

        /// <summary>
        /// Builds the caption Text and column wrapper bound to this series, with no values applied.
        /// </summary>
        private ReportChartSeries(ReportChart container) : base(container)
        {
            captionText = new Text(this);
            _dataSetColumn = new UndoAware<string>(this, DEFAULT_DATA_SET_COLUMN);
        }


        #region Element properties
        [ModelProperty("Caption", RetentionType.Always, SdkName = "caption")]
        public Text CaptionText
        {
            get { return captionText; }
            // Private setter: refuses null and reparents the new Text to this series.
            private set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }

                captionText = value;
                value.Container = this;
            }
        }

        [ModelProperty("DataSetColumn", RetentionType.Always, SdkName = "dataSetColumn")]
        public string DataSetColumn
        {
            get { return _dataSetColumn.Value; }
            set { _dataSetColumn.Value = value; }
        }
        #endregion Element properties

        #region Parsing

        public void CollectTexts(TextOccurrences occurrences)
        {
            if (CaptionText != null)
            {
                occurrences.AddOccurrence(this, CaptionText);
            }
        }

        /// <summary>
        /// Sets caption and column together inside UndoManager.JustDo; AddSeriesItem, for example,
        /// passes "Series 1" and no column.
        /// </summary>
        public ReportChartSeries(ReportChart container, string caption, string column) : this(container)
        {
            UndoManager.JustDo(this, () => 
            {
                captionText.SetEnglishAndDefault(caption);
                DataSetColumn = column;
            });
        }
        #endregion Parsing

        #region Convenience
        public string Caption
        {
            get
            {
               return captionText.CurrentText;
            }
            set
            {
                // Records the caption change as an undo step named "caption".
                UndoManager.PropDo(this, "caption", () => captionText.CurrentText = value);
            }
        }

        #endregion Convenience

        #region UI
        /// <summary>
        /// Warns on an empty caption, then checks the column. With no column, it reports error
        /// CE0585. Otherwise, only when the chart has a DataSetId, the data set is resolved and
        /// must list the column, or error CE0586 names it. Without a DataSetId, the column is not
        /// verified.
        /// </summary>
        internal void Check(IProblems problems)
        {
            captionText.WarningIfEmpty(problems, this, "Caption", "Empty caption");

            if (string.IsNullOrEmpty(DataSetColumn))
            {
                problems.AddError(ProblemDescriptions.CE0585__NO_DATA_SET_COLUMN_CHOSEN).At(this);
            }
            else if(Container.DataSetId != null)
            {
                if(!Container.DataSetId.Resolve(this).GetColumnNames().Contains(DataSetColumn))
                {
                    problems.AddError(ProblemDescriptions.CE0586__DATA_SET_COLUMN_NOT_AVAILABLE_IN_DATA_SET(DataSetColumn)).At(this);
                }
            }
        }
        #endregion UI

        /// <summary>
        /// The setter casts, so assigning a non-null container of any other type than ReportChart
        /// throws InvalidCastException.
        /// </summary>
        IFormsElementContainer IFormsElement.Container
        {
            get { return Container; }
            set { Container = (ReportChart)value; }
        }
    }
}
