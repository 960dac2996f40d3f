/*
 * Provides the tabbed editor for a published Kafka service. The constructor builds a
 * PublishedKafkaServiceView and passes its Form to Init. FocusElement opens the resource dialog
 * when a focused element is a resource and popups are requested; the dialog runs inside a
 * transaction labelled "edit resource".
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.DataBroker.View.ViewModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataBroker.View
{
    public class PublishedKafkaServiceEditor : UIFrameworkTabbedEditor
    {
        private readonly IDialogs dialogs;
        /// <summary>
        /// Most dependencies go to the base editor; dialogs and metadataExporter are only used for
        /// the view and the resource dialog.
        /// </summary>
        public PublishedKafkaServiceEditor(IDialogs dialogs, IMetadataExporter metadataExporter, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IModelerSettingsManager modelerSettingsManager, IUIFrameworkControlFactory uiFrameworkControlFactory, IConflictStatusBarFactory conflictStatusBarFactory, PublishedKafkaService service)
            : base(service, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            this.dialogs = dialogs;
            var view = new PublishedKafkaServiceView(this.dialogs, metadataExporter, service);
            Init(view.Form);
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // When the element is not a resource, or OpenPopups is false, nothing happens.
            if (focusInfo.Element is PublishedKafkaResource resource && focusInfo.OpenPopups)
            {
                // Each open gets a fresh view model over the resource, and the dialog runs in a
                // transaction on that resource.
                new KafkaResourceForm(dialogs, new PublishedKafkaResourceViewModel(dialogs, resource)).ShowEtoDialogInTransaction(resource,
                    "edit resource");
            }
        }
    }
}
