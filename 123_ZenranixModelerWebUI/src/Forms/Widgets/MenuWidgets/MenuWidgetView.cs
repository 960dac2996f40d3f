using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// Base of the views of the menu widgets; each menu widget draws its own kind of menu.
	/// </summary>
	public abstract class MenuWidgetView<TMenuWidget> : ConditionallyVisibleWidgetView<TMenuWidget>
		where TMenuWidget : MenuWidget
	{
		protected MenuWidgetView(IFormsContainerView container, TMenuWidget widget)
			: base(container, widget)
		{
		}
	}
}
