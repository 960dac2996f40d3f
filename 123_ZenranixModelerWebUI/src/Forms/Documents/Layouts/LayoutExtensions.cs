using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
	public static class LayoutExtensions
	{
		/// <summary>
		/// The layouts in the order they are offered for selection: by name, as the page wizards
		/// list them.
		/// </summary>
		public static IEnumerable<Layout> SortLayouts(this IEnumerable<Layout> layouts)
		{
			return layouts.OrderBy(layout => layout.Name);
		}
	}
}
