/*
 * Gives report parameter widgets a selector for the data set parameter they bind to, choosing from
 * a parameter tree that the view builds.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    internal abstract class ReportParameterForm<TWidget, TWidgetView>: WidgetForm<TWidget, TWidgetView>
		where TWidget:ReportParameter
		where TWidgetView: ReportParameterView<TWidget>
	{
		protected ReportParameterForm(TWidgetView obj) : base(obj)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			group.AddIdentifierSelector<DataSetParameterIdentifier, DataSetParameter>(Element, "Parameter", current =>
				CommonSelectors.SelectDocumentObject<DataSetParameter>("report parameter", view.BuildParametersTree(),
					current, Element.GetFolderBase(), false))
				.Get(() => Element.ParameterId)
				.Set(v => Element.ParameterId = v);
			// The base controls are added after the parameter selector in the group.
			base.CollectGeneralControls(group);
		}
	}
}
