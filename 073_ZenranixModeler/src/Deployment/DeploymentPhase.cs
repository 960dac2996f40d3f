namespace Zenranix.Modeler.Deployment
{
	using System.ComponentModel;

	/// <summary>
	/// Phases of a deployment
	/// </summary>
	public enum DeploymentPhase
	{
		/// <summary>
		/// Initializes the deployment.
		/// </summary>
		[Description("Initialize")]
		Init,

		/// <summary>
		/// Checks the prerequisites for deploying this project.
		/// </summary>
		[Description("Check prerequisites")]
		CheckPrerequisites,

		/// <summary>Cleans the deployment directory.</summary>
		[Description("Clean deployment directory")]
		Clean,

		/// <summary>Prepares the specified deployment</summary>
		[Description("Prepare deployment")]
		BeforeBuild,

		/// <summary>
		/// Build deployment structure.
		/// </summary>
		[Description("Build deployment structure")]
		Build,

		/// <summary>
		/// After building the deployment structure
		/// </summary>
		[Description("Finalize deployment structure")]
		AfterBuild,

		/// <summary>
		/// Compress deployment package
		/// </summary>
		[Description("Compress deployment package")]
		Package,

		/// <summary>
		/// Finalize deployment package
		/// </summary>
		[Description("Finalize deployment package")]
		AfterPackage,
	}
}
