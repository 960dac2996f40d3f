/*
 * Editor view for the data view cancel button; its only addition is opening the cancel button
 * properties form.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	internal class DataViewCancelButtonView : DataViewControlBarButtonView<DataViewCancelButton>
	{
		public DataViewCancelButtonView(DataViewControlBarView container, DataViewCancelButton element)
			: base(container, element)
		{ }

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DataViewCancelButtonForm(this);
		}
	}
}
