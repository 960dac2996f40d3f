/*
 * Property grid spec for data view widgets. It keeps the inherited entity-path selector in the
 * Data source group and adds a microflow selector after it, bound to the widget's MicroflowId.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews
{
    internal class MxDataViewGridSpec : EntityWidgetGridSpec<MxDataView>
    {
        public MxDataViewGridSpec(MxDataView dataView) : base(dataView) {}

        protected override void AddDataSourceControls(GroupBoxSpec dataSourceGrp)
        {
            base.AddDataSourceControls(dataSourceGrp);
            dataSourceGrp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(widget, "Microflow", m => CommonSelectors.SelectMicroflow(widget, m)).Get(() => widget.MicroflowId).Set(v => widget.MicroflowId = v);
        }
    }
}
