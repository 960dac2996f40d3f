/*
 * Builds the property form of a scroll container. The general group gets radio buttons for layout
 * mode, scroll behavior and width mode, each bound to the element through getter and setter
 * lambdas. The additional group gets a "Regions" box with one yes/no switch per edge region. The
 * width value and alignment controls are added only if the width mode is not Auto when the group
 * is collected.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	internal class ScrollContainerForm : WidgetForm<ScrollContainer, ScrollContainerView>
	{
		public ScrollContainerForm(ScrollContainerView layoutContainer) : base(layoutContainer)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);

			grp.AddRadioButtonsEnum<LayoutModeType>(
				"Layout mode")
				.Get(() => Element.LayoutMode)
				.Set(v => Element.LayoutMode = v)
				.DefaultValue(LayoutModeType.Headline);
			grp.AddLabel("In layout mode 'Headline' the header and footer regions span the total width " +
			             "of the layout container widget. In layout mode 'Sidebar' the left and right sidebar regions " +
			             "span the total height.");
			grp.AddRadioButtonsEnum<ScrollBehavior>(
				"Scroll behavior")
				.Get(() => Element.ScrollBehavior)
				.Set(v => Element.ScrollBehavior = v)
				.DefaultValue(ScrollBehavior.PerRegion);
			// Auto is captioned "Full width", and every other mode keeps its own caption.
			grp.AddRadioButtons(
				"Width", EnumUtil.GetValues<SizeMode>(), s => s == SizeMode.Auto ? "Full width" : s.GetCaption())
				.Get(() => Element.WidthMode)
				.Set(v => Element.WidthMode = v)
				.DefaultValue(SizeMode.Auto);
			if (Element.WidthMode != SizeMode.Auto)
			{
				// The upper bound and default follow the current mode: Pixels allows 0 to 10000
				// with a default of 960, otherwise the range is 0 to 100 with a default of 90,
				// stepping by 5 either way.
				grp.AddNumericUpDown("Width value", 0, Element.WidthMode == SizeMode.Pixels ? 10000 : 100, 5)
				   .Get(() => Element.Width)
				   .Set(v => Element.Width = v)
				   .DefaultValue(Element.WidthMode == SizeMode.Pixels ? 960 : 90);
				grp.AddRadioButtonsEnum<AlignmentEnum>("Alignment")
				   .Get(() => Element.Alignment)
				   .Set(v => Element.Alignment = v)
				   .DefaultValue(AlignmentEnum.Center);
			}
		}

		protected override void CollectAdditionalControls(IGroup form)
		{
			base.CollectAdditionalControls(form);

			// Top, Bottom, Left and Right get switches in that order, and the center region gets
			// none.
			var regions = form.AddGroupBox("Regions");
			CollectRegionControls(regions, RegionPosition.Top);
			CollectRegionControls(regions, RegionPosition.Bottom);
			CollectRegionControls(regions, RegionPosition.Left);
			CollectRegionControls(regions, RegionPosition.Right);
		}

		private void CollectRegionControls(IGroup grp, RegionPosition position)
		{
			// Each switch reads and writes the container's enabled flag for its position and
			// defaults to No.
			grp.AddRadioButtonsBool("Enable " + StringUtil.LowerCaseFirst(position.GetCaption()), "Yes", "No")
			   .Get(() => Element.GetEnabled(position))
			   .Set(v => Element.SetEnabled(position, v))
			   .DefaultValue(false);
		}
	}
}
