/*
 * The app explorer view model exposes selected documents and an edit command, selects and expands
 * nodes by element, takes focus, and finds the deepest editable folder for the selection.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IAppExplorerViewModel
	{
		IEnumerable<IDocument> SelectedDocuments { get; }
		ICommand HandleEditCommand { get; }
		IFolder GetDeepestEditableContainerForSelection();
		void SelectElement(object element);
		void Focus();
		void ExpandNodeOf(object element);
	}
}
