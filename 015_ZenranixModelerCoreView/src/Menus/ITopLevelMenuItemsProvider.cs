/*
 * Supplies top-level menu entries as tuples of title, description and integer position.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Menus
{
	[RegisterAll]
	public interface ITopLevelMenuItemsProvider
	{
		IEnumerable<(string title, string description, int position)> GetTopLevelMenuItems();
	}
}
