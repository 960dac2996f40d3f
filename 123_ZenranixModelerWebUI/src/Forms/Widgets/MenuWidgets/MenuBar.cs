using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// A horizontal menu bar showing the items of its menu source, with their sub-items as
	/// drop-downs.
	/// </summary>
	[ModelClass("Forms", "MenuBar", SdkName = "Pages$MenuBar")]
	public class MenuBar : MenuWidget
	{
		public MenuBar(IWidgetContainer container)
			: base(container)
		{
		}
	}
}
