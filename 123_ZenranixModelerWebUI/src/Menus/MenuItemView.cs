namespace Zenranix.Modeler.WebUI.Menus
{
	/// <summary>
	/// A menu item as a node of the navigation tree (NavigationTreeModel makes one per item).
	/// </summary>
	internal class MenuItemView : IMenuItemContainerView
	{
		private readonly MenuItem item;

		public MenuItemView(MenuItem item)
		{
			this.item = item;
		}

		public MenuItem Item => item;

		public IMenuItemContainer Element => item;

		public string Caption => item.Caption;

		public override string ToString() => item.Caption;
	}
}
