using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// A vertical tree showing the items of its menu source, with their sub-items as branches.
	/// </summary>
	[ModelClass("Forms", "NavigationTree", SdkName = "Pages$NavigationTree")]
	public class NavigationTree : MenuWidget
	{
		public NavigationTree(IWidgetContainer container)
			: base(container)
		{
		}
	}
}
