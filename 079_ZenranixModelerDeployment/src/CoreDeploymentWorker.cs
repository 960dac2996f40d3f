using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// The deployment worker of the core build: in each phase it does the deployment directory's own
	/// work (ICoreDeploymentWork), beside the workers of the other parts (web client, SBOM, ...).
	/// </summary>
	[Service]
	internal class CoreDeploymentWorker : IDeploymentWorker
	{
		private readonly ICoreDeploymentWork coreDeploymentWork;

		public CoreDeploymentWorker(ICoreDeploymentWork coreDeploymentWork)
		{
			this.coreDeploymentWork = coreDeploymentWork;
		}

		public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
		{
			var updateRunningProject = settings.Mode == DeploymentMode.UpdateRunningProject;
			switch (phase)
			{
				case DeploymentPhase.Init:
					coreDeploymentWork.PrepareDeployment(project, settings, info);
					break;
				// Cleaning needs no consistent model.
				case DeploymentPhase.CheckPrerequisites when settings.Mode != DeploymentMode.Clean:
					coreDeploymentWork.CheckForErrors(project, settings, info);
					break;
				case DeploymentPhase.Clean:
					coreDeploymentWork.CleanDeploymentDirectory(project, settings, info);
					break;
				case DeploymentPhase.GenerateFiles when updateRunningProject:
					coreDeploymentWork.UpdateFiles(project, info);
					break;
				// The config and certificate files are for a runtime started from the deployment directory, not for a package.
				case DeploymentPhase.GenerateFiles:
					coreDeploymentWork.WriteFiles(project, settings, info, settings.Mode != DeploymentMode.Package);
					break;
				case DeploymentPhase.Build when !updateRunningProject:
					var result = coreDeploymentWork.CompileJava(project, settings, info, false);
					if (result.Failed)
						throw new CodeCompileException("Java", result.ErrorMessage.ToString());
					break;
				case DeploymentPhase.CreateMda:
					coreDeploymentWork.BuildDeploymentPackage(project, settings.MdaFilePath, info);
					break;
			}
		}
	}
}
