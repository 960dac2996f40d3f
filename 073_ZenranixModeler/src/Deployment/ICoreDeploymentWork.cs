namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Progress;
	using Zenranix.ModelSDK.Workspaces.Statuses;

	/// <summary>
	/// The core steps of a deployment, each taking the project plus shared progress reporting
	/// through IProgressInfo.
	/// </summary>
	public interface ICoreDeploymentWork
	{
		/// <summary>
		/// Checks for conditions that will prevent a successful deployment.
		/// </summary>
		/// <param name="project">Project to run deployment for.</param>
		/// <param name="settings">Deployment settings.</param>
		/// <param name="info">Common info and progress reporting.</param>
		void CheckForErrors(IProject project, DeploymentSettings settings, IProgressInfo info);

		/// <summary>
		/// Prepares the deployment.
		/// </summary>
		/// <param name="project">Project to run deployment for</param>
		/// <param name="settings">Deployment settings</param>
		/// <param name="info">Common info and progress reporting</param>
		void PrepareDeployment(IProject project, DeploymentSettings settings, IProgressInfo info);

		/// <summary>
		/// Cleans the deployment directory.
		/// </summary>
		/// <param name="project">Project to deploy.</param>
		/// <param name="settings">Settings to use for deployment</param>
		/// <param name="info">Common info and progress reporting</param>
		void CleanDeploymentDirectory(IProject project, DeploymentSettings settings, IProgressInfo info);

		/// <summary>
		/// Writes the files.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="settings">The settings.</param>
		/// <param name="info">The info.</param>
		/// <param name="generateForLocalDeployment">if set to <c>true</c> use default values for the environment.</param>
		void WriteFiles(IProject project, DeploymentSettings settings, IProgressInfo info, bool generateForLocalDeployment);

		/// <summary>
		/// Builds the deployment package for the specified MDA path.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="mdaFilePath">The MDA file path.</param>
		/// <param name="info">The progress info.</param>
		void BuildDeploymentPackage(IProject project, string mdaFilePath, IProgressInfo info);

		/// <summary>
		/// Compiles all java code
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="settings">The settings.</param>
		/// <param name="cleanClassFiles">if set to <c>true</c> [clean class files].</param>
		Result CompileJava(IProject project, DeploymentSettings settings, bool cleanClassFiles);

		/// <summary>
		/// Updates the files in a deployment folder (uploads style sheets).
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="info">The progress info.</param>
		void UpdateFiles(IProject project, IProgressInfo info);
	}
}
