namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Modeler.Core;

	/// <summary>
	/// Takes the same settings and config pair as IAntBuildGenerator.GenerateBuildFile.
	/// </summary>
	public interface IRunFilesGenerator
	{
		/// <summary>
		/// Generates the run eclipse script file.
		/// </summary>
		/// <param name="project">The project for which to generate the run file(s)</param>
		/// <param name="settings">The deployment settings.</param>
		/// <param name="config">The deployment config.</param>
		void GenerateRunFiles(IProject project, DeploymentSettings settings, DeploymentConfig config);
	}
}
