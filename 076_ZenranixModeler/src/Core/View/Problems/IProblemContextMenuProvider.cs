/*
 * Gives problem context menu entries for a document object, either registered into a task registry
 * or returned as menu item models.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.Problems
{
	public interface IProblemContextMenuProvider
	{
		void RegisterContextMenu(IDocumentObject element, ITaskRegistry registry);

		IEnumerable<MenuItemModel> GetContextMenuItems(IDocumentObject element);
	}
}
