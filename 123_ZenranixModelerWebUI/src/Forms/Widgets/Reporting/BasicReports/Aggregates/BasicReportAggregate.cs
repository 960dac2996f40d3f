// An aggregate row of the report grid, written from its callers (the aggregate check box view).
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates
{
    /// <summary>
    /// A row under the report grid that applies one aggregate function; a flag per column (in the
    /// columns' order) tells in which columns it is shown.
    /// </summary>
    [ModelClass("Reports", "BasicReportAggregate", SdkName = "Reports$BasicReportAggregate")]
    public sealed class BasicReportAggregate : DocumentObject<BasicReport>, IFormsElement
    {
        public const AggregateFunctionEnum DEFAULT_AGGREGATE_FUNCTION = AggregateFunctionEnum.Sum;

        private readonly UndoAware<AggregateFunctionEnum> _aggregateFunction;
        private readonly UndoAwareList<bool> applicablePerColumn;

        public BasicReportAggregate(BasicReport container) : base(container)
        {
            _aggregateFunction = new UndoAware<AggregateFunctionEnum>(this, DEFAULT_AGGREGATE_FUNCTION);
            applicablePerColumn = new UndoAwareList<bool>(this);
        }

        [ModelProperty("AggregateFunction", RetentionType.Always, SdkName = "aggregateFunction")]
        public AggregateFunctionEnum AggregateFunction
        {
            get { return _aggregateFunction.Value; }
            set { _aggregateFunction.Value = value; }
        }

        [ModelProperty("ApplicablePerColumn", RetentionType.Always, SdkName = "applicablePerColumn")]
        public IList<bool> ApplicablePerColumn => applicablePerColumn;

        IFormsElementContainer IFormsElement.Container
        {
            get { return Container; }
            set { Container = (BasicReport)value; }
        }

        public override string GetHelpPageName()
        {
            return "report-grid";
        }
    }
}
