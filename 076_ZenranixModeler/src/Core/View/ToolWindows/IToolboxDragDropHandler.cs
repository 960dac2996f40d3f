using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Core.View.ToolWindows;

/// <summary>
/// Represents a service that handles drag and drop operations for tools in the Toolbox.
/// </summary>
internal interface IToolboxDragDropHandler
{
	/// <summary>
	/// Handles the start of a drag operation for a tool in the Toolbox.
	/// </summary>
	/// <param name="sender">The object that triggered the event.</param>
	/// <param name="args">An instance of the class specifying tool and source tree mouse event args.</param>
	void OnBeginDragTool(object sender, TreeMouseEventArgs<IToolboxElement, IconsAndLabelTreeItemViewModel> args);

	/// <summary>
	/// Handles the start of a drag operation for a tool in the Toolbox.
	/// </summary>
	/// <param name="sender">The object that triggered the event.</param>
	/// <param name="tool">The tool to be dragged.</param>
	void OnBeginDragTool(object sender, IToolboxElement tool);
}
