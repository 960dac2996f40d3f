using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Menus;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// Where a menu widget takes its menu items from.
	/// </summary>
	[ModelClass("Forms", "MenuSource", SdkName = "Pages$MenuSource")]
	public abstract class MenuSource : DocumentObject<MenuWidget>, IMenuSource
	{
		protected MenuSource(MenuWidget container)
			: base(container)
		{
		}

		/// <summary>
		/// The items shown, or null when the source points at nothing that exists.
		/// </summary>
		public abstract IMenuItemCollection GetMenuItemCollection();
	}
}
