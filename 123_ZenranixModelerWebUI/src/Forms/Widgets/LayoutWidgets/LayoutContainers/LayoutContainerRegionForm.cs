/*
 * Builds the property form of a single region. Themable controls come before the base common ones.
 * The general group offers a size mode and, when that mode is not Auto, a numeric size; the center
 * region gets no size controls.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	internal class ScrollContainerRegionForm : CommonForm<ScrollContainerRegion>
	{
		public ScrollContainerRegionForm(ScrollContainerRegion element) : base(element)
		{ }

		protected override void CollectCommonControls(IGroup grp)
		{
			CollectThemableControls(grp, Element);
			base.CollectCommonControls(grp);
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			var position = Element.Position;
			if (position == RegionPosition.Center) return;

			// Left and right regions size by width, and top and bottom regions by height.
			var unit = position == RegionPosition.Left || position == RegionPosition.Right
				? "Width" : "Height";

			// Auto is offered as "Fit to contents" only for top and bottom regions, so sidebars
			// choose between pixels and percentage.
			var controlList = new KeyValueList<SizeMode>();
			if (Element.IsTopOrBottom)
				controlList.Add("Fit to contents", SizeMode.Auto);
			controlList.Add(SizeMode.Pixels.GetCaption(), SizeMode.Pixels);
			controlList.Add(SizeMode.Percentage.GetCaption(), SizeMode.Percentage);

			grp.AddRadioButtons(
				unit, controlList.Values, controlList.FindKey)
			   .Get(() => Element.SizeMode)
			   .Set(v => Element.SizeMode = v)
			   .DefaultValue(ScrollContainerRegion.DEFAULT_SIZE_MODE);

			if (Element.SizeMode != SizeMode.Auto)
			{
				// Pixels allow 0 to 10000 with a default of 200, and percentage allows 0 to 100
				// with a default of 20, the same values the region's SizeMode setter applies.
				grp.AddNumericUpDown(unit + " value", 0, Element.SizeMode == SizeMode.Pixels ? 10000 : 100, 5)
				   .Get(() => Element.Size)
				   .Set(v => Element.Size = v)
				   .DefaultValue(Element.SizeMode == SizeMode.Pixels
					   ? ScrollContainerRegion.DEFAULT_PIXEL_SIZE
					   : ScrollContainerRegion.DEFAULT_PERCENTAGE_SIZE);
			}
		}
	}
}
