/*
 * Handles Marketplace downloads of type AppType.App by passing the downloaded file to the package
 * importer UI, with the download's name as the suggested project name and the app-store flag set.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Packages
{
	[Service]
	internal class ProjectPackageHandler : IAppStoreTypeHandler
	{
		private readonly IProjectPackageImporterUI packageImporterUI;

		public AppType HandledType => AppType.App;

		public ProjectPackageHandler(IProjectPackageImporterUI packageImporterUI)
		{
			this.packageImporterUI = packageImporterUI;
		}

		public bool Handle(IProject project, HandlerInfo info)
		{
			packageImporterUI.Import(info.FilePath, info.Name, true, "Import App From Marketplace");
			// Returns false whatever happens in Import; the status that Import returns is
			// discarded.
			return false;
		}
	}
}
