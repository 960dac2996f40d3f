/*
 * Creates the project explorer view from its view model.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface IProjectExplorerFactory
	{
		ProjectExplorer Create(ProjectExplorerViewModel projectExplorerViewModel);
	}
}
