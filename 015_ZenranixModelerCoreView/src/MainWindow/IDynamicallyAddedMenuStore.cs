/*
 * Source of the dynamically added menus, returned as a sequence.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IDynamicallyAddedMenuStore
	{
		IEnumerable<DynamicallyAddedMenu> GetMenus();
	}
}
