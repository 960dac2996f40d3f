/*
 * Creates the Toolbox control for a view model, passing the drag-and-drop helper supplied at
 * construction.
 */
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	internal class ToolboxFactory : IToolboxFactory
	{
		private readonly IDragDropHelper dragDropHelper;

		public ToolboxFactory(IDragDropHelper dragDropHelper)
		{
			this.dragDropHelper = dragDropHelper;
		}
		
		public IDockableWindowContent Create(ToolboxViewModel toolboxViewModel)
		{
			return new Toolbox(toolboxViewModel, dragDropHelper);
		}
	}
}
