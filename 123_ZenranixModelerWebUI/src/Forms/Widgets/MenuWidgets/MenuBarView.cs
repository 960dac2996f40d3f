using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// View of a menu bar: the captions of its items side by side.
	/// </summary>
	public class MenuBarView : MenuWidgetView<MenuBar>
	{
		public MenuBarView(IFormsContainerView container, MenuBar widget)
			: base(container, widget)
		{
		}

		protected override bool IsVertical => false;

		protected override string EmptyCaption => "Menu bar";
	}
}
