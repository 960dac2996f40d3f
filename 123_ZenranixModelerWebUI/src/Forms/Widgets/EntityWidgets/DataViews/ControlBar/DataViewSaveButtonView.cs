/*
 * Editor view for the data view save button. It adds nothing to the shared button view except
 * returning the save button properties form built around this view.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	internal class DataViewSaveButtonView : DataViewControlBarButtonView<DataViewSaveButton>
	{
		public DataViewSaveButtonView(DataViewControlBarView container, DataViewSaveButton element)
			: base(container, element)
		{
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DataViewSaveButtonForm(this);
		}
	}
}
