/*
 * Extends the core modeler contract with the main form and GUI-level operations for closing,
 * saving, help and deployment.
 */
namespace Zenranix.Modeler.Core.Gui
{
	public interface IModelerGui : IModelerCore
	{
		IMainForm MainForm { get; }

		bool CloseProject(bool modelerIsClosing = false);
		void CreateDeploymentArchive();
		void CleanDeploymentDirectory();
		void SaveActiveEditor();
		void SaveAllDocuments();
		void OpenContextSensitiveHelpPage();
		void DeployLocally(bool showSuccessDialog = true);
	}
}
