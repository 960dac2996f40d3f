/*
 * Commit state for a project's first upload, which defaults the message and metadata and resolves
 * its repository factory and branch manager from the service locator. Setting SprintrProject
 * derives the remote repository from the project's SVN location and selects that system's main
 * line as the branch.
 */
using Zenranix.Modeler.VersionControl.Api;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
namespace Zenranix.Modeler.VersionControl
{
	using System;

	using Zenranix.Modeler.Main;
	using Zenranix.Modeler.SprintrConnector;
	using Zenranix.Modeler.Utility;
	using VersionControl.Branches;

	public class UploadState : CommitState
	{
		private IRemoteRepositoryFactory remoteRepositoryFactory;
		private IBranchLineManager branchLineManager;
		private ISprintrProject sprintrProject;

		public UploadState()
		{
			this.Metadata = new RevisionMetadata(ModelerVersion.GetVersionText());
			this.Message = "Initial project upload.";
			this.remoteRepositoryFactory = DIContainer.ServiceLocator.Resolve<IRemoteRepositoryFactory>();
			this.branchLineManager = DIContainer.ServiceLocator.Resolve<IBranchLineManager>();
		}

		public string ProjectName { get; set; }

		public ISprintrProject SprintrProject
		{
			get { return this.sprintrProject; }
			set
			{
				// Repository must be assigned before Branch, because the main line is looked up
				// through the repository's version control system.
				this.sprintrProject = value;
				// A location that is not a valid absolute URI makes the Uri constructor throw,
				// leaving the new project stored but Repository and Branch unchanged.
				this.Repository = this.remoteRepositoryFactory.Create(new Uri(this.sprintrProject.SvnLocation));
				this.Branch = this.branchLineManager.GetMainLine(this.Repository.VersionControlSystem);
			}
		}

		public IRemoteRepository Repository { get; set; }

		public IRevLine Branch { get; set; }
	}
}
