/*
 * Adds two controls to report widgets after the base class's controls: a choice of whether the
 * report generates on page load, defaulting to yes, and a selector for the data set that feeds the
 * report.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting
{
	internal abstract class ReportWidgetForm<TWidget>: WidgetForm<TWidget>
		where TWidget: ReportWidget
	{
		protected ReportWidgetForm(TWidget element): base(element)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddRadioButtonsBool("Generate on page load", "Yes", "No")
				.Get(() => Element.GenerateOnLoad)
				.Set(v => Element.GenerateOnLoad = v)
				.DefaultValue(true);
		}

		protected override void CollectDataSourceControls(IGroup grp)
		{
			base.CollectDataSourceControls(grp);

			// The picker goes through the shared document selector, typed to data sets.
			grp.AddIdentifierSelector<DataSetIdentifier, IDataSet>(Element, "Data set",
				current => CommonSelectors.SelectDocument(Element, current))
				.Get(() => Element.DataSetId)
				.Set(v => Element.DataSetId = v);
		}
	}
}
