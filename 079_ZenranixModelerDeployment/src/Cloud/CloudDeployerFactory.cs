/*
 * Builds cloud deployers for a given cloud service, each wired to the same eight collaborators
 * that the factory receives once through its constructor. The constructor rejects any null
 * collaborator and stores the rest in readonly fields. CreateCloudDeployer then combines those
 * stored references with the caller's service into a new CloudDeployer on every call.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.VersionControl;
using Zenranix.Common;

namespace Zenranix.Modeler.Deployment.Cloud
{
	[Service]
	public class CloudDeployerFactory : ICloudDeployerFactory
	{
		private readonly IModelerGui modelerGui;
		private readonly IRunProfileManager runProfileManager;
		private readonly IProcessFactory processFactory;
		private readonly IProcessRunnerFactory processRunnerFactory;
		private readonly IDeployToCloudSettingsProvider deployToCloudSettingsProvider;
		private readonly ISignInManager signInManager;
		private readonly IProblemsCheckerUI problemsCheckerUI;
		private readonly IVersionControlProvider versionControlProvider;

		/// <summary>
		/// Each argument is checked in parameter order, so when several are null the
		/// ArgumentNullException names the earliest one.
		/// </summary>
		public CloudDeployerFactory([NotNull]IModelerGui modelerGui, [NotNull]IRunProfileManager runProfileManager, [NotNull]IProcessFactory processFactory, [NotNull]IProcessRunnerFactory processRunnerFactory, [NotNull]IDeployToCloudSettingsProvider deployToCloudSettingsProvider, [NotNull]ISignInManager signInManager, [NotNull]IProblemsCheckerUI problemsCheckerUI, [NotNull]IVersionControlProvider versionControlProvider)
		{
			if (modelerGui == null)
			{
				throw new ArgumentNullException("modelerGui");
			}

			if (runProfileManager == null)
			{
				throw new ArgumentNullException("runProfileManager");
			}

			if (processFactory == null)
			{
				throw new ArgumentNullException("processFactory");
			}

			if (processRunnerFactory == null)
			{
				throw new ArgumentNullException("processRunnerFactory");
			}

			if (deployToCloudSettingsProvider == null)
			{
				throw new ArgumentNullException("deployToCloudSettingsProvider");
			}

			if (signInManager == null)
			{
				throw new ArgumentNullException("signInManager");
			}

			if (problemsCheckerUI == null)
			{
				throw new ArgumentNullException("problemsCheckerUI");
			}

			if (versionControlProvider == null)
			{
				throw new ArgumentNullException("versionControlProvider");
			}
				
			this.modelerGui = modelerGui;
			this.runProfileManager = runProfileManager;
			this.processFactory = processFactory;
			this.processRunnerFactory = processRunnerFactory;
			this.deployToCloudSettingsProvider = deployToCloudSettingsProvider;
			this.signInManager = signInManager;
			this.problemsCheckerUI = problemsCheckerUI;
			this.versionControlProvider = versionControlProvider;
		}

		/// <summary>
		/// Returns a new CloudDeployer on each call, and every deployer made by one factory
		/// receives the same collaborator instances. The cloudService argument is not null-checked
		/// here. CloudDeployer takes its arguments in a different order from this constructor, with
		/// cloudService third and versionControlProvider fourth, so match positions rather than the
		/// order of the fields when editing.
		/// </summary>
		public ICloudDeployer CreateCloudDeployer(ICloudService cloudService)
		{
			return new CloudDeployer(modelerGui, runProfileManager, cloudService, versionControlProvider, deployToCloudSettingsProvider, processFactory, processRunnerFactory, signInManager, problemsCheckerUI);
		}
	}
}
