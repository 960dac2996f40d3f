/*
 * Tabbed editor for a published app service. Its FocusOnObject opens a version for editing: a
 * microflow is added as an operation to the latest draft, and a published operation opens its own
 * version.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class AppServiceEditor : UIFrameworkTabbedEditorControl
	{
		private PublishedAppService publishedAppService;

		public AppServiceEditor(PublishedAppService publishedAppService)
			: base(publishedAppService, publishedAppService.Name)
		{
			this.publishedAppService = publishedAppService;
			PublishedAppServiceSpec spec = new PublishedAppServiceSpec(publishedAppService);
			Init(spec);
		}

		public override void FocusOnObject(object obj, string details)
		{
			Microflow microflow = obj as Microflow;
			if (microflow != null)
			{
				VersionedService versionedService;
				// Only a draft can take new operations. If the latest version is missing or not a
				// draft, a new one is created under a named undo step.
				if (publishedAppService.LatestVersion != null && publishedAppService.LatestVersion.AppServiceState == AppServiceState.Draft)
				{
					versionedService = publishedAppService.LatestVersion;
				}
				else
				{
					UndoManager.Do(publishedAppService, "create draft version", () => { publishedAppService.CreateVersion(false); });
					versionedService = publishedAppService.LatestVersion;
				}

				// LatestVersion is read again after CreateVersion, so it is checked before use.
				if (versionedService != null)
				{
					PublishedOperation operation = versionedService.AddEntry(microflow, false);
					publishedAppService.EditVersionedService(versionedService, operation, true);
				}
			}
			else
			{
				PublishedOperation operation = obj as PublishedOperation;
				if (operation != null)
				{
					VersionedService versionedService = operation.Container;
					PublishedAppService publishedService = versionedService.Container as PublishedAppService;
					if (publishedService != null)
					{
						// Editing is enabled only while the version is still a draft.
						publishedService.EditVersionedService(versionedService, operation, versionedService.AppServiceState == AppServiceState.Draft);
					}
				}
			}
		}
	}
}
