/*
 * Sets up the project-context grid as a sortable, multi-select table with no toolbar. It has two
 * text columns showing each property's name and value, and only the name column wraps.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal partial class ProjectContentGrid : Grid<ProjectContextProperty>
	{
		private static void Init(IEtoGridConfig<ProjectContextProperty> config)
		{
			config.EnableSort = true;
			config.FullRowSelect = true;
			config.ShowToolbar = false;
			config.MultiSelect = true;

			config.AddTextColumn("Property", 70, prop => prop.Name).WrapContents();
			config.AddTextColumn("Value", 70, prop => prop.Value);
		}
	}
}
