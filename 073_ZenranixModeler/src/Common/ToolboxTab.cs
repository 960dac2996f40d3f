/*
 * Captioned toolbox tab whose categories are copied into a new list when constructed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
	public class ToolboxTab
	{
		public ToolboxTab(string caption, IEnumerable<ToolboxCategory> categories)
		{
			Caption = caption;
			Categories = categories.ToList();
		}

		public string Caption { get; }
		public IList<ToolboxCategory> Categories { get; }
	}
}
