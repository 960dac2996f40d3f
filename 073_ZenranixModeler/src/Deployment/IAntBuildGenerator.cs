namespace Zenranix.Modeler.Deployment
{

	using Zenranix.Modeler.Core;

	using Zenranix.Modeler.VersionControl;

	/// <summary>
	/// Interface for Ant build file generator
	/// </summary>
	public interface IAntBuildGenerator
	{
		/// <summary>
		/// Generates the build file in the deployment folder.
		/// </summary>
		/// <param name="project">The project for which to generate the build file</param>
		/// <param name="settings">The deployment settings.</param>
		/// <param name="config">The deployment config.</param>
		void GenerateBuildFile(IProject project, DeploymentSettings settings, DeploymentConfig config);

		/// <summary>
		/// Gets the build file path.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns>The path of the build file for the given project.</returns>
		string GetBuildFilePath(IProject project);
	}
}
