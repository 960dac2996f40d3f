/*
 * Creates the toolbox view from its view model. ToolboxMode lists four display modes.
 */
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface IToolboxFactory
	{
		IDockableWindowContent Create(ToolboxViewModel toolboxViewModel);
	}

	internal enum ToolboxMode
	{
		Empty,
		ReadOnly,
		Tree,
		Tabs
	}
}
