/*
 * Captioned group of toolbox tools, copied into a new list when constructed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Common
{
	public class ToolboxCategory : IToolboxElement
	{
		public ToolboxCategory(string caption, IEnumerable<ToolboxTool> tools)
		{
			Caption = caption;
			Tools = tools.ToList();
		}

		public string Caption { get; }
		public List<ToolboxTool> Tools { get; }
	}
}
