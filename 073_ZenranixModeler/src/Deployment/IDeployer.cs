namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Core.Deployment;
	using Zenranix.Modeler.DeploymentTargets;

	/// <summary>
	/// Interface for deploying a project
	/// </summary>
	public interface IDeployer
	{
		/// <summary>
		/// Cleans the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		void Clean(IProject project);

		/// <summary>
		/// Deploys the project as an eclipse workspace.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="showSuccessDialog">Whether a dialog showing completion should be shown after a successful deployment</param>
		void DeployForEclipse(IProject project, bool showSuccessDialog);

		/// <summary>
		/// Deploys the project for running in the same environment as the modeler instance.
		/// </summary>
		/// <param name="project">The project to deploy.</param>
		/// <param name="updateRunningProject">Try updating the running project for deployment</param>
		/// <returns>True if UpdateRunningProject was successful, false if it should restart</returns>
		bool DeployForRunning(IProject project, bool updateRunningProject);

		/// <summary>
		/// Creates a deployment archive for the given project and the given location
		/// The current deployment settings are kept in tact
		/// </summary>
		/// <param name="project">The project.</param>
		void CreateDeploymentArchive(IProject project);

		/// <summary>
		/// Creates a deployment archive for the given project and the given location
		/// The current deployment settings are kept in tact
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="mdaFilePath">The full path to the resulting .mda file</param>
		/// <returns>true if succeeded, false otherwise</returns>
		bool CreateDeploymentArchive(IProject project, string mdaFilePath);
	}
}
