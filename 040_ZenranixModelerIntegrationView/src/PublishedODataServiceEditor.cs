/*
 * Hosts the tabbed editor for a published OData service. The constructor passes the shared
 * services to the base editor, then builds the PublishedODataServiceSpec that supplies the content
 * and hands it to Init. FocusElement handles requests to focus an element of the service. When
 * popups are requested, it opens the dialog editor that matches the element's type, inside a
 * labelled transaction on that element.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataServiceEditor : UIFrameworkTabbedEditor
    {
        public PublishedODataServiceEditor(
            PublishedODataService service,
            IActiveProblemsManager activeProblems,
            IClipboard clipboard,
            IConflictStatusBarFactory conflictStatusBarFactory,
            IDialogs dialogs,
            IDialogManager dialogManager,
            IModelerSettingsManager modelerSettingsManager,
            IOptionProvider optionProvider,
            IProjectManager projectManager,
            IPublishedODataFileOperations publishedODataFileOperations,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory) : base(
                service,
                projectManager,
                storageUI,
                toolWindowManager,
                clipboard,
                modelerSettingsManager,
                uiFrameworkControlFactory,
                conflictStatusBarFactory)
        {
            // The spec receives the dependencies the base constructor does not take. Init runs
            // only after the base constructor has finished.
            var spec = new PublishedODataServiceSpec(service, activeProblems, dialogs, dialogManager, optionProvider, publishedODataFileOperations);
            Init(spec);
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // Without OpenPopups this editor opens no dialog for the focused element.
            if (!focusInfo.OpenPopups) return;

            switch (focusInfo.Element)
            {
                case PublishedODataResource resource:
                    new ODataResourceForm(resource).ShowEtoDialogInTransaction(resource, "edit resource");
                    break;

                // In a type switch the first matching pattern wins, so the ID case is tested
                // before the general attribute case. Elements of any other type open nothing.
                case SystemIdDataAttribute systemIdAttribute:
                    new PublishedODataSystemIdAttributeEditor(systemIdAttribute).ShowEtoDialogInTransaction(systemIdAttribute, "edit published ID");
                    break;

                case DataAttribute dataAttribute:
                    new PublishedODataAttributeEditor(dataAttribute).ShowEtoDialogInTransaction(dataAttribute, "edit published attribute");
                    break;

                case DataAssociation dataAssociation:
                    new PublishedODataAssociationEditor(dataAssociation).ShowEtoDialogInTransaction(dataAssociation, "edit published association");
                    break;
            }
        }
    }
}
