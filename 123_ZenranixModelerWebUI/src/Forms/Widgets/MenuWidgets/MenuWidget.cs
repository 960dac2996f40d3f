using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// Base of the widgets that show a menu (menu bar, navigation tree, simple menu bar); the menu
	/// comes from a navigation profile or a menu document, as the menu source says.
	/// </summary>
	[ModelClass("Forms", "MenuWidget", SdkName = "Pages$MenuWidget")]
	public abstract class MenuWidget : ConditionallyVisibleWidget
	{
		private readonly UndoAware<MenuSource> _menuSource;

		protected MenuWidget(IWidgetContainer container)
			: base(container)
		{
			_menuSource = new UndoAware<MenuSource>(this, null);
		}

		[ModelProperty("MenuSource", RetentionType.Owned, SdkName = "menuSource")]
		public MenuSource MenuSource
		{
			get { return _menuSource.Value; }
			set
			{
				_menuSource.Value = value;
				if (value != null)
					value.Container = this;
			}
		}
	}
}
