using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
    /// <summary>
    /// A widget that shows a report of one data set; the report pane collects the data set's
    /// parameters from it.
    /// </summary>
    [ModelClass("Reports", "ReportWidget", SdkName = "Reports$ReportWidget")]
    public abstract class ReportWidget : Widget, IReportWidget
    {
        public const bool DEFAULT_GENERATE_ON_LOAD = true;

        private readonly UndoAware<DataSetIdentifier> _dataSetId;
        private readonly UndoAware<bool> _generateOnLoad;

        protected ReportWidget(IWidgetContainer container) : base(container)
        {
            _dataSetId = new UndoAware<DataSetIdentifier>(this, null);
            _generateOnLoad = new UndoAware<bool>(this, DEFAULT_GENERATE_ON_LOAD);
        }

        [ModelProperty("DataSet", RetentionType.Keep, SdkName = "dataSet", Optional = true)]
        public DataSetIdentifier DataSetId
        {
            get { return _dataSetId.Value; }
            set { _dataSetId.Value = value; }
        }

        [ModelProperty("GenerateOnLoad", RetentionType.Containment, SdkName = "generateOnLoad")]
        public bool GenerateOnLoad
        {
            get { return _generateOnLoad.Value; }
            set { _generateOnLoad.Value = value; }
        }

        /// <summary>
        /// The parameters of the data set; none while no data set is set or it cannot be resolved.
        /// </summary>
        public IList<DataSetParameter> CollectParameters()
        {
            var dataSet = DataSetId?.Resolve(this);
            return dataSet == null ? new List<DataSetParameter>() : dataSet.Parameters.OfType<DataSetParameter>().ToList();
        }
    }
}

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
    public static class ReportWidgetExtensions
    {
        /// <summary>
        /// The data sets the report widgets of the form show, each once, in the order of the widgets; a data set
        /// that cannot be resolved is left out. Written from the report parameter's picker, which lists them.
        /// </summary>
        public static IEnumerable<IDataSet> GetDataSets(this IFormsElementContainer form)
        {
            return StorageUtil.GetAllStorageObjects<ReportWidget>(form)
                .Select(widget => (widget.DataSetId?.Resolve(widget)))
                .Where(dataSet => dataSet != null)
                .Distinct()
                .ToList();
        }
    }
}
