/*
 * Properties panel of the master region: after the base region controls it adds responsive weight
 * and tablet weight, each a numeric up-down from 1 to 11 in steps of 1, bound to the region.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
	internal class MasterForm : MasterDetailRegionForm<MasterDetailMasterRegion>
	{
		public MasterForm(MasterDetailMasterRegion element) : base(element)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddNumericUpDown("Responsive weight", 1, 11, 1).Get(() => Element.ResponsiveWeight).Set(v => Element.ResponsiveWeight = v).MakeDefaultProperty();
			grp.AddNumericUpDown("Tablet weight", 1, 11, 1).Get(() => Element.TabletWeight).Set(v => Element.TabletWeight = v).MakeDefaultProperty();
		}
	}
}
