namespace Zenranix.Modeler.Deployment
{
	using System;

	/// <summary>
	/// Enum DeploymentMode.
	/// </summary>
	public enum DeploymentMode
	{
		/// <summary>
		/// The clean
		/// </summary>
		Clean,
		/// <summary>
		/// The deploy
		/// </summary>
		Deploy,
		/// <summary>
		/// The run
		/// </summary>
		Run,
		/// <summary>
		/// The Update
		/// </summary>
		UpdateRunningProject,
		/// <summary>
		/// The Package
		/// </summary>
		Package,
	}
}
