/*
 * A document object that keeps menu items in an ordered list and can add them at the end or at an
 * index, or delete them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Menus
{
	using Zenranix.Modeler.Undo;

	public interface IMenuItemContainer : IDocumentObject
	{
		IList<MenuItem> Items { get; }
		void AddItem(MenuItem item);
		void AddItem(MenuItem item, int index);
		void DeleteItem(MenuItem item);
	}
}
