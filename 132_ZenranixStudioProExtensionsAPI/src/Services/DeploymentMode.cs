namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
	/// <summary>
	/// Modes in which an app can be deployed.
	/// </summary>
	public enum DeploymentMode
	{
		/// <summary>
		/// Values are explicit, so do not renumber existing modes.
		/// </summary>
		Clean = 0,
		Deploy = 1,
		Run = 2,
		UpdateRunningProject = 3,
		Package = 4,

		// The two modes of a run on this machine, under the names build extensions use for them.
		Local = Run,
		Debug = UpdateRunningProject
	}
}
