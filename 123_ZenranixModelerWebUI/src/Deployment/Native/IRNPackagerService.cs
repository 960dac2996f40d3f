namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	/// <summary>Service that provides access to an RNPackager instance</summary>
	internal interface IRNPackagerService
	{
		/// <summary>Starts a packager process, or notifies the user if a packager process is already running</summary>
		void Start();
	}
}
