namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	using System.Drawing;
	using Zenranix.Modeler.WebUI.Forms.Elements;

	/// <summary>
	/// View of a widget that can be shown under a condition; its outline marks a configured
	/// visibility condition.
	/// </summary>
	public abstract class ConditionallyVisibleWidgetView<TWidget> : OutlinedWidgetView<TWidget>
		where TWidget : ConditionallyVisibleWidget
	{
		protected ConditionallyVisibleWidgetView(IFormsContainerView container, TWidget widget)
			: base(container, widget)
		{
		}

		protected override void PaintOutline(Graphics graphics)
		{
			base.PaintOutline(graphics);
			ConditionallyWidgetViewHelper.PaintConditionOutline(graphics, this);
		}
	}
}
