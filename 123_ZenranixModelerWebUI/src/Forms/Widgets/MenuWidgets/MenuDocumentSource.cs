/*
 * Points a menu widget at a menu document by its identifier and resolves that identifier against
 * the widget each time the menu's items are needed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Menus;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// A menu taken from a menu document.
	/// </summary>
	[ModelClass("Forms", "MenuDocumentSource", SdkName = "Pages$MenuDocumentSource")]
	public class MenuDocumentSource : MenuSource
	{
		private readonly UndoAware<MenuDocumentIdentifier> _menuId;

		public MenuDocumentSource(MenuWidget container)
			: base(container)
		{
			// No menu is chosen until MenuId is set.
			_menuId = new UndoAware<MenuDocumentIdentifier>(this, null);
		}

		[ModelProperty("Menu", RetentionType.Persistent, SdkName = "menu")]
		public MenuDocumentIdentifier MenuId
		{
			get { return _menuId.Value; }
			set { _menuId.Value = value; }
		}

		public override IMenuItemCollection GetMenuItemCollection()
		{
			// MenuId is used without a null check, so it must be set; when it does not resolve,
			// the result is a null collection instead of an exception.
			return MenuId.ApplyResolve(Container)?.ItemCollection;
		}
	}
}
