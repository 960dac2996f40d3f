/*
 * Adds the split pane's own controls to the general group of a widget form. Each control reads and
 * writes the edited element through getter and setter lambdas and has a default value. The base
 * form's general controls are added after them.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
	class SplitPaneForm<TSplitPane>
		: WidgetForm<TSplitPane>
		where TSplitPane : SplitPane
	{
		/// <summary>
		/// The constructor is protected, so the form is created only through subclasses that fix a
		/// concrete split pane type.
		/// </summary>
		protected SplitPaneForm(TSplitPane obj) : base(obj) { }

		protected override void CollectGeneralControls(IGroup group)
		{
			GroupUtil.AddNumericUpDown(group, "Splitter position", 1, 100)
				.Get(() => Element.Position)
				.Set(v => Element.Position = v)
				.DefaultValue(50);
			GroupUtil.AddRadioButtonsBool(group, "Animated resize", "Yes", "No", false)
				.Get(() => Element.AnimatedResize)
				.Set(v => Element.AnimatedResize = v)
				.DefaultValue(false);
			GroupUtil.AddNumericUpDown(group, "Height", 1, int.MaxValue)
				.Get(() => Element.Height)
				.Set(v => Element.Height = v)
				.DefaultValue(0);

			base.CollectGeneralControls(group);
		}
	}
}
