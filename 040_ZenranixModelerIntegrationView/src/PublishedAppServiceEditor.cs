/*
 * Tabbed editor for a published app service that lays out its content with PublishedAppServiceSpec
 * and handles focus requests that ask for popups. Focusing a microflow first creates a draft
 * version under undo, when the service allows it. It then adds the microflow as an operation to
 * the latest version and opens that version for editing. Focusing a published operation opens its
 * owning versioned service, editable only if that version is a draft.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedAppServiceEditor : UIFrameworkTabbedEditorControl
    {
        private readonly PublishedAppService publishedAppService;

        public PublishedAppServiceEditor(PublishedAppService publishedAppService) : base(publishedAppService)
        {
            this.publishedAppService = publishedAppService;
            PublishedAppServiceSpec publishedAppServiceGridSpec = new PublishedAppServiceSpec(publishedAppService);
            Init(publishedAppServiceGridSpec);
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // Requests without OpenPopups do nothing here.
            if (!focusInfo.OpenPopups)
                return;

            object element = focusInfo.Element;
            if (element is Microflow microflow)
            {
                if (publishedAppService.CanCreateVersion())
                {
                    // The draft is created through UndoManager, so it is recorded as the undoable
                    // step 'create draft version'.
                    UndoManager.Do(publishedAppService, "create draft version",
                        delegate { publishedAppService.CreateVersion(false); });
                }

                VersionedService latestVersion = publishedAppService.LatestVersion;
                PublishedOperation publishedOperation =
                    latestVersion.AddEntry(microflow, false);
                publishedAppService.EditVersionedService(latestVersion, publishedOperation, true);
                return;
            }

            if (!(element is PublishedOperation))
                return;

            PublishedOperation operation = (PublishedOperation) element;
            VersionedService owningVersionedService = operation.VersionedService;

            // Operations whose versioned service is not contained in a PublishedAppService are
            // ignored.
            if (!(owningVersionedService.Container is PublishedAppService owningPublishedAppService))
                return;

            owningPublishedAppService.EditVersionedService(owningVersionedService, operation,
                owningVersionedService.IsDraft);
        }
    }
}
