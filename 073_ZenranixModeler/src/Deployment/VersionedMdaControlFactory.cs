/*
 * Supplies VersionedMdaControl instances: it receives the shared services once and passes them,
 * together with the project and an optional commit check, to a new control on each Create call.
 * Every control made this way keeps its own branch, commit and version state.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	internal class VersionedMdaControlFactory : IVersionedMdaControlFactory
	{
		private readonly IVersionedMdaDataRetriever versionedMdaDataRetriever;
		private readonly ISignInManager signInManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IVersionControlForms versionControlForms;
		private readonly IProjectFeaturesChecker projectFeaturesChecker;

		public VersionedMdaControlFactory(IVersionedMdaDataRetriever versionedMdaDataRetriever, ISignInManager signInManager, IOnlineServicesManager onlineServicesManager, ILocalCheckoutFactory localCheckoutFactory, IVersionControlForms versionControlForms, IProjectFeaturesChecker projectFeaturesChecker)
		{
			this.versionedMdaDataRetriever = versionedMdaDataRetriever;
			this.signInManager = signInManager;
			this.onlineServicesManager = onlineServicesManager;
			this.localCheckoutFactory = localCheckoutFactory;
			this.versionControlForms = versionControlForms;
			this.projectFeaturesChecker = projectFeaturesChecker;
		}

		/// <summary>
		/// Returns a new control each time; the caller still has to call Init on it and get true
		/// back before building its controls.
		/// </summary>
		public VersionedMdaControl Create(IProject project, Func<ICommitInfo, bool> checkCommit)
		{
			return new VersionedMdaControl(versionedMdaDataRetriever, signInManager, onlineServicesManager, localCheckoutFactory, versionControlForms, projectFeaturesChecker, project, checkCommit);
		}
	}
}
