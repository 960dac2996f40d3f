namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Modeler.Utility.Progress;

	/// <summary>
	/// Adds steps to an IProcess and does not run them; the caller runs the process afterwards. The
	/// steps act on the project the factory was given.
	/// </summary>
	public interface IDeploymentProcessBuilder
	{
		/// <summary>
		/// Adds the steps to build and run the specified project
		/// </summary>
		/// <param name="process">The process.</param>
		/// <param name="updateRunningProject">Try updating the running project for deployment</param>
		void AddRunSteps(IProcess process, bool updateRunningProject);

		/// <summary>
		/// Adds the steps to build the specified project
		/// </summary>
		/// <param name="process">The process.</param>
		void AddDeploySteps(IProcess process);

		/// <summary>
		/// Cleans the specified project
		/// </summary>
		/// <param name="process">The process.</param>
		void AddCleanSteps(IProcess process);

		/// <summary>
		/// Adds the steps to create a deployment archive for the specified project
		/// </summary>
		/// <param name="process">The process.</param>
		/// <param name="mdaFilePath">target file path</param>
		/// <param name="checkJavaDependencies">check the dependencies of the custom java actions</param>
		void AddPackageSteps(IProcess process, string mdaFilePath, bool checkJavaDependencies = false);
	}

	/// <summary>
	/// Gives one builder per project; the builder's Add methods take no project of their own.
	/// </summary>
	public interface IDeploymentProcessBuilderFactory
	{
		/// <summary>
		/// Creates the specified project
		/// </summary>
		/// <param name="project">The project</param>
		/// <returns>The IDeploymentProcessBuilder instance</returns>
		IDeploymentProcessBuilder CreateProcessBuilder(Core.IProject project);
	}
}
