namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Common;
	using Zenranix.Modeler.Core;
	using Utility;
	using Zenranix.Modeler.Utility.Progress;
	using Zenranix.Modeler.VersionControl;

	/// <summary>
	/// Interface for deployment workers
	/// </summary>
	[RegisterAll]
	public interface IDeploymentWorker
	{
		/// <summary>
		/// Does some work.
		/// </summary>
		/// <param name="phase">The current phase of the deployment.</param>
		/// <param name="project">The project for deployment.</param>
		/// <param name="settings">The deployment settings.</param>
		/// <param name="info">The info.</param>
		void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info);
	}
}
