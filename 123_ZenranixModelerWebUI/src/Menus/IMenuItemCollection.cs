/*
 * A document object with an ordered, indexable list of menu items and a Depth value.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Menus
{
	using Zenranix.Modeler.Undo;

	public interface IMenuItemCollection : IDocumentObject
	{
		IList<MenuItem> Items { get; }
		int Depth { get; }
	}
}
