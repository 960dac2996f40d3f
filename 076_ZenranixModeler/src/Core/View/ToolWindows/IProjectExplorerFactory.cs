/*
 * Creates a project explorer bound to the given view model.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal interface IProjectExplorerFactory
	{
		ProjectExplorer Create(ProjectExplorerViewModel projectExplorerViewModel);
	}
}
