/*
 * Holds the services that every updater needs and builds an Updater bound to the project passed to
 * Create, so the project is the only input that varies per call.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Operations
{
	[Service]
	public class UpdaterFactory : IUpdaterFactory
	{
		private readonly IInvariantChecker invariantChecker;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly OnlineServices.IOnlineServicesManager onlineServicesManager;
		private readonly IMergingDocumentsManager mergingDocumentsManager;

		public UpdaterFactory(IInvariantChecker invariantChecker, IStatusCacheManager statusCacheManager,
			OnlineServices.IOnlineServicesManager onlineServicesManager, IMergingDocumentsManager mergingDocumentsManager)
		{
			this.invariantChecker = invariantChecker;
			this.statusCacheManager = statusCacheManager;
			this.onlineServicesManager = onlineServicesManager;
			this.mergingDocumentsManager = mergingDocumentsManager;
		}

		/// <summary>
		/// Each call returns a new Updater that shares these service instances; nothing is cached
		/// per project.
		/// </summary>
		public IUpdater Create(IProject project)
		{
			return new Updater(project, invariantChecker, statusCacheManager, onlineServicesManager, mergingDocumentsManager);
		}
	}
}
