namespace Zenranix.Modeler.Deployment
{
	using System;

	/// <summary>
	/// Interface for deployment manager
	/// </summary>
	public interface IDeploymentManager
	{
		/// <summary>
		/// Occurs when a deployment has finished.
		/// </summary>
		event Action DeploymentFinished;

		/// <summary>
		/// Occurs when a deployment has failed.
		/// </summary>
		event Action DeploymentFailed;

		/// <summary>
		/// Occurs when a deployment has been aborted.
		/// </summary>
		event Action DeploymentAborted;

		/// <summary>
		/// Occurs when the run mode has changed.
		/// </summary>
		event Action<Runners.ProjectRunMode> RunModeChanged;

		/// <summary>
		/// Gets a value indicating whether this instance is sandbox.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is sandbox; otherwise, <c>false</c>.
		/// </value>
		bool IsSandbox
		{
			// True when deployment targets the sandbox rather than the local environment; see
			// RunInSandbox and RunLocally.
			get;
		}

		/// <summary>
		/// Deploy locally and run
		/// </summary>
		void RunLocally();

		/// <summary>
		/// Deploy to sandbox and run
		/// </summary>
		void RunInSandbox();
	}
}
