/*
 * Generic base form that adds a Placeholder text box ahead of the general input controls; edits go
 * through the Placeholder property, so they can be undone.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
	public abstract class InputWidgetWithPlaceholderForm<TWidget> : InputWidgetForm<TWidget>
		where TWidget : InputWidgetWithPlaceholder
	{
		protected InputWidgetWithPlaceholderForm(InputWidgetView<TWidget> view)
			: base(view)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			grp.AddTextBox("Placeholder text").Get(() => Element.Placeholder).Set(v => Element.Placeholder = v);
			base.CollectGeneralControls(grp);
		}
	}
}
