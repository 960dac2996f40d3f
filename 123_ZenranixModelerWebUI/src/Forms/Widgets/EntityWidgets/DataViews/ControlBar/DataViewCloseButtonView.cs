/*
 * Editor view for the data view close button. It adds nothing to the shared button view except
 * opening the close button properties form, built around this view.
 */
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	internal class DataViewCloseButtonView : DataViewControlBarButtonView<DataViewCloseButton>
	{
		public DataViewCloseButtonView(DataViewControlBarView container, DataViewCloseButton element)
			: base(container, element)
		{
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new DataViewCloseButtonForm(this);
		}
	}
}
