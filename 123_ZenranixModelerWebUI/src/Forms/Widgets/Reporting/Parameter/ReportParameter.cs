using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    /// <summary>
    /// A widget in a report pane that supplies the value of one data set parameter to the reports;
    /// each kind accepts only parameters of its own types.
    /// </summary>
    [ModelClass("Reports", "ReportParameter", SdkName = "Reports$ReportParameter")]
    public abstract class ReportParameter : Widget
    {
        private readonly UndoAware<DataSetParameterIdentifier> _parameterId;

        protected ReportParameter(IWidgetContainer container) : base(container)
        {
            _parameterId = new UndoAware<DataSetParameterIdentifier>(this, null);
        }

        [ModelProperty("Parameter", RetentionType.Keep, SdkName = "parameter", Optional = true)]
        public DataSetParameterIdentifier ParameterId
        {
            get { return _parameterId.Value; }
            set { _parameterId.Value = value; }
        }

        /// <summary>
        /// The name of the parameter; empty while none is chosen.
        /// </summary>
        public string ParameterName
        {
            get { return ParameterId?.Name ?? ""; }
        }

        public abstract bool AcceptsParameter(IDataSetParameter param);
    }
}
