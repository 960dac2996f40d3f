/*
 * Routes each way of opening a project to one injected service: app store ids go to the app store
 * creator, files go to the package importer or a file opener depending on extension, and checkout
 * URLs go to IRevCheckouter. The constructor rejects null services.
 */
using System;
using System.IO;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Common;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	[Service]
	class ProjectOpener : IProjectOpener
	{
		public ProjectOpener([NotNull] IAppStoreProjectCreator appStoreProjectCreator, [NotNull] IProjectFileOpenerFactory projectFileOpenerFactory, [NotNull] IProjectPackageImporter projectPackageImporter, [NotNull] IRevCheckouter revCheckouter)
		{
			if (appStoreProjectCreator == null)
				throw new ArgumentNullException(nameof(appStoreProjectCreator));
			if (projectFileOpenerFactory == null)
				throw new ArgumentNullException(nameof(projectFileOpenerFactory));
			if (projectPackageImporter == null)
				throw new ArgumentNullException(nameof(projectPackageImporter));
			if (revCheckouter == null)
				throw new ArgumentNullException(nameof(revCheckouter));
			this.appStoreProjectCreator = appStoreProjectCreator;
			this.projectFileOpenerFactory = projectFileOpenerFactory;
			this.projectPackageImporter = projectPackageImporter;
			this.revCheckouter = revCheckouter;
		}

		public void OpenAppStoreProject(string appStoreAppId)
		{
			appStoreProjectCreator.CreateAppStoreProject(appStoreAppId);
		}

		public bool OpenFileProject(string projectFilePath)
		{
			var projectExtension = Path.GetExtension(projectFilePath);
			// The comparison ignores case, so .MPK also takes the package path; the ?. guard sends
			// a null extension to the file opener instead.
			if (projectExtension?.ToLowerInvariant() == ".mpk")
			{
				// A package import always reports true here; the second argument is the file name
				// without its extension, e.g. C:\x\Demo.mpk gives Demo.
				projectPackageImporter.ImportProject(projectFilePath, Path.GetFileNameWithoutExtension(projectFilePath), false, "Import Project Package From File");
				return true;
			}
			else
			{
				var opener = projectFileOpenerFactory.CreateProjectFileOpener(projectFilePath, false);
				opener.OpenProject();
				// IsValidProject is read only after OpenProject has run, so it reflects the
				// outcome of that open.
				return opener.IsValidProject;
			}
		}

		public void CheckoutAndOpenProject(Uri urlToCheckout, string projectDirectory)
		{
			revCheckouter.DoCheckout(urlToCheckout, projectDirectory);
		}

		private readonly IAppStoreProjectCreator appStoreProjectCreator;
		private readonly IProjectFileOpenerFactory projectFileOpenerFactory;
		private readonly IProjectPackageImporter projectPackageImporter;
		private readonly IRevCheckouter revCheckouter;
	}
}
