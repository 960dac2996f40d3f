using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// View of a navigation tree: the captions of its items one under the other.
	/// </summary>
	public class NavigationTreeView : MenuWidgetView<NavigationTree>
	{
		public NavigationTreeView(IFormsContainerView container, NavigationTree widget)
			: base(container, widget)
		{
		}

		protected override bool IsVertical => true;

		protected override string EmptyCaption => "Navigation tree";
	}
}
