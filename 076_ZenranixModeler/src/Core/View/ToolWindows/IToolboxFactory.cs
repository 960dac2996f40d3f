/*
 * Builds the dockable window content for a given toolbox view model.
 */
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.ToolWindows;

internal interface IToolboxFactory
{
	IDockableWindowContent Create(ToolboxViewModel toolboxViewModel);
}
