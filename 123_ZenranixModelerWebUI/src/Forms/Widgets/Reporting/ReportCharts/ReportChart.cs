/*
 * Models a report chart widget: its chart type, an ordered list of series, captions for both axes,
 * the x-axis column and format, y-axis precision and optional min/max bounds, and an aspect ratio.
 * Every scalar setting lives in an UndoAware wrapper and the series in an UndoAwareList, all bound
 * to this object, so edits pass through the undo system. The public constructor builds the
 * wrappers through the private one, then, when init is true, fills in English default axis
 * captions. Series are added and reordered through AddSeries, which wraps each insertion in a
 * named undo step. AddSeriesItem builds menu actions that create new series on demand.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts
{
    [ModelClass("Reports", "ReportChart", SdkName = "Reports$ReportChart")]
    [SupportedOn(FeatureContext.WithDataWeb)]
    public sealed class ReportChart : ReportWidget, IFormsElementContainer, IHasTexts
    {
        public const ChartType DEFAULT_TYPE = ChartType.VerticalBars;
        
        public const string DEFAULT_X_AXIS_COLUMN = "";
        public const ColumnFormat DEFAULT_X_AXIS_FORMAT = ColumnFormat.Default;
        /// <summary>
        /// Y-axis defaults are two decimal places and no explicit bounds, with minimum and maximum
        /// both zero through default(double).
        /// </summary>
        public const int DEFAULT_Y_AXIS_PRECISION = 2;
        public const bool DEFAULT_Y_AXIS_USE_MIN_MAX = false;
        public const double DEFAULT_Y_AXIS_MINIMUM = default(double);
        public const double DEFAULT_Y_AXIS_MAXIMUM = default(double);
        public const AspectRatio DEFAULT_ASPECT_RATIO = AspectRatio.FourToThree;

        private readonly UndoAware<ChartType> _type;
        /// <summary>
        /// Ordered series of the chart; a series' position in this list is what MoveSeriesUp and
        /// MoveSeriesDown change.
        /// </summary>
        private readonly UndoAwareList<ReportChartSeries> seriess;
        private Text xAxisCaptionText;
        private Text yAxisCaptionText;
        private readonly UndoAware<string> _xAxisColumn;
        private readonly UndoAware<ColumnFormat> _xAxisFormat;
        private readonly UndoAware<int> _yAxisPrecision;
        private readonly UndoAware<bool> _yAxisUseMinMax;
        private readonly UndoAware<double> _yAxisMinimum;
        private readonly UndoAware<double> _yAxisMaximum;
        private readonly UndoAware<AspectRatio> _aspectRatio;

        /// <summary>
        /// Creates every backing wrapper with its default value and fresh caption Text objects,
        /// each tied to this chart, without setting any caption text.
        /// </summary>
        private ReportChart(IWidgetContainer container) : base(container)
        {
            _type = new UndoAware<ChartType>(this, DEFAULT_TYPE);
            seriess = new UndoAwareList<ReportChartSeries>(this);
            xAxisCaptionText = new Text(this);
            yAxisCaptionText = new Text(this);
            _xAxisColumn = new UndoAware<string>(this, DEFAULT_X_AXIS_COLUMN);
            _xAxisFormat = new UndoAware<ColumnFormat>(this, DEFAULT_X_AXIS_FORMAT);
            _yAxisPrecision = new UndoAware<int>(this, DEFAULT_Y_AXIS_PRECISION);
            _yAxisUseMinMax = new UndoAware<bool>(this, DEFAULT_Y_AXIS_USE_MIN_MAX);
            _yAxisMinimum = new UndoAware<double>(this, DEFAULT_Y_AXIS_MINIMUM);
            _yAxisMaximum = new UndoAware<double>(this, DEFAULT_Y_AXIS_MAXIMUM);
            _aspectRatio = new UndoAware<AspectRatio>(this, DEFAULT_ASPECT_RATIO);
        }
        
        [ModelProperty("Type", RetentionType.Always, SdkName = "type")]
        public ChartType Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }
        
        [ModelProperty("Seriess", RetentionType.Always, SdkName = "seriess")]
        public IList<ReportChartSeries> Seriess
        {
            get { return seriess; }
        }

        [ModelProperty("XAxisCaption", RetentionType.Always, SdkName = "xAxisCaption")]
        public Text XAxisCaptionText
        {
            get { return xAxisCaptionText; }
            // Private setter: rejects null with ArgumentNullException and makes this chart the
            // container of the new Text, so a swapped-in caption is owned by this chart.
            private set
            {
               if (value == null)
               {
                  throw new ArgumentNullException("value");
               }

               xAxisCaptionText = value;
               value.Container = this;
            }
        }
        
        [ModelProperty("YAxisCaption", RetentionType.Always, SdkName = "yAxisCaption")]
        public Text YAxisCaptionText
        {
            get { return yAxisCaptionText; }
            // Same rule as the x-axis caption: null is refused and the new Text is reparented to
            // this chart.
            private set
            {
               if (value == null)
               {
                  throw new ArgumentNullException("value");
               }

               yAxisCaptionText = value;
               value.Container = this;
            }
        }

        [ModelProperty("XAxisColumn", RetentionType.Always, SdkName = "xAxisColumn")]
        public string XAxisColumn
        {
            get { return _xAxisColumn.Value; }
            set { _xAxisColumn.Value = value; }
        }
        
        [ModelProperty("XAxisFormat", RetentionType.Always, SdkName = "xAxisFormat")]
        public ColumnFormat XAxisFormat
        {
            get { return _xAxisFormat.Value; }
            set { _xAxisFormat.Value = value; }
        }
        
        [ModelProperty("YAxisPrecision", RetentionType.Always, SdkName = "yAxisPrecision")]
        public int YAxisPrecision
        {
            get { return _yAxisPrecision.Value; }
            set { _yAxisPrecision.Value = value; }
        }
        
        [ModelProperty("YAxisUseMinMax", RetentionType.Always, SdkName = "yAxisUseMinMax")]
        public bool YAxisUseMinMax
        {
            get { return _yAxisUseMinMax.Value; }
            set { _yAxisUseMinMax.Value = value; }
        }
        
        [ModelProperty("YAxisMinimum", RetentionType.Always, SdkName = "yAxisMinimum")]
        public double YAxisMinimum
        {
            get { return _yAxisMinimum.Value; }
            set { _yAxisMinimum.Value = value; }
        }
        
        [ModelProperty("YAxisMaximum", RetentionType.Always, SdkName = "yAxisMaximum")]
        public double YAxisMaximum
        {
            get { return _yAxisMaximum.Value; }
            set { _yAxisMaximum.Value = value; }
        }
        
        [ModelProperty("AspectRatio", RetentionType.Always, SdkName = "aspectRatio")]
        public AspectRatio AspectRatio
        {
            get { return _aspectRatio.Value; }
            set { _aspectRatio.Value = value; }
        }


        #region Parsing

        /// <summary>
        /// Adds the x-axis caption, then the y-axis caption, to the occurrences, each paired with
        /// this chart as its owner.
        /// </summary>
        public void CollectTexts(TextOccurrences occurrences)
        {
            if (XAxisCaptionText != null)
            {
                occurrences.AddOccurrence(this, XAxisCaptionText);
            }
            if (YAxisCaptionText != null)
            {
                occurrences.AddOccurrence(this, YAxisCaptionText);
            }
        }

        /// <summary>
        /// With init true, which is the default, sets the English and default text of both axis
        /// captions inside one UndoManager.JustDo call. Passing false leaves the captions as the
        /// private constructor made them.
        /// </summary>
        public ReportChart(IWidgetContainer container, bool init = true) : this(container)
        {
            if(init)
            {
                UndoManager.JustDo(this, () => 
                {
                    xAxisCaptionText.SetEnglishAndDefault("X-axis caption");
                    yAxisCaptionText.SetEnglishAndDefault("Y-axis caption");
                });
            }
        }

        #endregion Parsing

        #region Convenience

        public IDataSet DataSet
        {
            // Resolves the inherited DataSetId against this chart on every read; nothing is
            // cached.
            get { return DataSetId.Resolve(this); }
        }

        /// <summary>
        /// String view of the x-axis caption's current text; the setter records the change as an
        /// undo step named "horizontal axis caption".
        /// </summary>
        public string XAxisCaption
        {
            get
            {
               return XAxisCaptionText.CurrentText;
            }
            set
            {
                UndoManager.PropDo(this, "horizontal axis caption", () => XAxisCaptionText.CurrentText = value);
            }
        }

        /// <summary>
        /// String view of the y-axis caption; its setter records an undo step named "vertical axis
        /// caption".
        /// </summary>
        public string YAxisCaption
        {
            get
            {
               return YAxisCaptionText.CurrentText;
            }
            set
            {
                UndoManager.PropDo(this, "vertical axis caption", () => YAxisCaptionText.CurrentText = value);
            }
        }

        /// <summary>
        /// Charts never take a tab index.
        /// </summary>
        public override bool HasTabIndex
        {
            get
            {
                return false;
            }
        }

        #endregion Convenience

        #region UI
        /// <summary>
        /// Adds error CE6027 at this chart on every check, whatever its settings.
        /// </summary>
        public override void Check(IProblems problems)
        {
            problems.AddError(ProblemDescriptions.CE6027__REPORT_CHART_WIDGET_NOT_SUPPORTED_IN_ZENRANIX_).At(this);
        }
        #endregion UI

        #region Report chart series related methods


        /// <summary>
        /// Inserts the series at the given index as a child of this chart through
        /// ElementUtil.InsertChild, wrapped in one undo step named "add report chart series", so a
        /// single undo reverts it.
        /// </summary>
        internal void AddSeries(int index, ReportChartSeries series)
        {
            UndoManager.Do(this, "add report chart series", () => ElementUtil.InsertChild(this, seriess, index, series, true));
        }

        /// <summary>
        /// Hands the series, still in the list, to AddSeries one slot earlier: a series at index 2
        /// goes to AddSeries with index 1, so the move is recorded as an "add report chart series"
        /// undo step.
        /// </summary>
        internal void MoveSeriesUp(ReportChartSeries series)
        {
            int currentIndex = seriess.IndexOf(series);
            AddSeries(currentIndex - 1, series);
        }

        /// <summary>
        /// Mirror of MoveSeriesUp: a series at index 2 goes to AddSeries with index 3.
        /// </summary>
        internal void MoveSeriesDown(ReportChartSeries series)
        {
            int currentIndex = seriess.IndexOf(series);
            AddSeries(currentIndex + 1, series);
        }

        /// <summary>
        /// Builds a menu item whose action creates the series only when it runs, captioned from the
        /// captured index (index 0 gives "Series 1") with no column chosen, and inserts it at that
        /// same index.
        /// </summary>
        internal ActionMenuItemModel AddSeriesItem(string text, int index)
        {
            return new ActionMenuItemModel(text, () => AddSeries(index, new ReportChartSeries(this, "Series " + (index + 1), "")));
        }

        /// <summary>
        /// Removes the child only when it is a ReportChartSeries; any other element type is
        /// ignored. The removal goes straight to the undo-aware list, not through a named
        /// UndoManager step.
        /// </summary>
        public void RemoveChild(IFormsElement child)
        {
            var series = child as ReportChartSeries;
            if(series != null)
            {
                seriess.Remove(series);
            }
        }

        #endregion Report chart series related methods
    }
}
