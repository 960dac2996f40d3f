/*
 * Shows the workspace settings form as a dialog.
 */
namespace Zenranix.Modeler.Core.View.ModelerPreferences
{
	public interface IWorkspaceSettingsFormManager
	{
		void ShowDialog();
	}
}
