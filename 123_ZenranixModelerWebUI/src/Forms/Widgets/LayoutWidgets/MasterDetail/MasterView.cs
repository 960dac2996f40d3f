/*
 * Master half of a master-detail widget on the canvas; its header is titled "Master" and it opens
 * a MasterForm on its region for editing.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
	class MasterView : MasterDetailRegionView<MasterDetailMasterRegion>
	{
		public MasterView(MasterDetailView container, MasterDetailMasterRegion element) : base(container, element)
		{
		}

		protected override string HeaderTitle
		{
			get { return "Master"; }
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new MasterForm(Element);
		}
	}
}
