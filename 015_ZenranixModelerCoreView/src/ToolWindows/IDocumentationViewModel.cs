/*
 * View model holding the documentation text, an edit flag and a factory for the edit command.
 */
using System.Windows.Input;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IDocumentationViewModel
	{
		bool CanEdit { get; set; }

		string Text { get; set; }

		ICommand CreateEditCommand();
	}
}
