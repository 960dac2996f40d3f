/*
 * Provides the tabbed editor for a published app service and decides what focusing a document
 * object does. Focusing a microflow adds it as an operation to a draft version; that draft is
 * created through the undo manager when the latest version is missing or is not a draft. Focusing
 * a published operation opens the versioned service that contains it, and editing is allowed only
 * when that version is a draft.
 */
using System.Windows.Forms.VisualStyles;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class PublishedAppServiceEditor : UIFrameworkTabbedEditorControl
	{
		private PublishedAppService publishedAppService = null;

		public PublishedAppServiceEditor(PublishedAppService publishedAppService) : base(publishedAppService, publishedAppService.Name)
	    {
			this.publishedAppService = publishedAppService;
			var spec = new PublishedAppServiceSpec(publishedAppService);
			Init(spec);
	    }

	    public override void FocusElement(IDocumentObject obj)
	    {
		    var microflow = obj as Microflow;
		    if (microflow != null)
		    {
			    VersionedService version;

			    if (publishedAppService.LatestVersion != null &&
			        publishedAppService.LatestVersion.AppServiceState == AppServiceState.Draft)
				    version = publishedAppService.LatestVersion;
			    else
			    {
				    // Wrapped in UndoManager.Do so that creating the draft is recorded as one
				    // undoable step named "create draft version"; the new version is then read
				    // back from LatestVersion.
				    UndoManager.Do(publishedAppService, "create draft version",
					    () => publishedAppService.CreateVersion(allowRemarks: false));
				    version = publishedAppService.LatestVersion;
			    }

			    // Guards against LatestVersion still being null after the step above, in which
			    // case nothing is added or opened.
			    if (version != null)
			    {
				    PublishedOperation operation = version.AddEntry(microflow, false);
					// Opens the version on the new or existing operation with the editing flag set
					// to true.
					publishedAppService.EditVersionedService(version, operation, true);
			    }
				return;
		    }

			var po = obj as PublishedOperation;
			if (po != null) {
				var versionedService = po.Container;
				// This local hides the field, so the service edited is the operation's own
				// container, which may differ from the service this editor shows. Containers that
				// are not a PublishedAppService are ignored.
				var publishedAppService = versionedService.Container as PublishedAppService;
				if (publishedAppService != null) {
					publishedAppService.EditVersionedService(versionedService, po,
						versionedService.AppServiceState == AppServiceState.Draft);
				}
			}
	    }

		public override string TabTitle
		{
			get
			{
				return TabbedControl.GetDocumentTabTitle(publishedAppService);
			}
		}
	}
}
