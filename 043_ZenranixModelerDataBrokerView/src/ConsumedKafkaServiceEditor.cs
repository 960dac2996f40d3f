/*
 * Tabbed editor for a consumed Kafka service. The base editor receives the service together with
 * the project, storage, tool-window, clipboard, settings and conflict services. The constructor
 * builds a ConsumedKafkaServiceView for the same service and installs that view's Form as the
 * editor content through Init.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.DataBroker.View
{
    internal class ConsumedKafkaServiceEditor : UIFrameworkTabbedEditor
    {
        public ConsumedKafkaServiceEditor(
               IDialogs dialogs,
               IMetadataExporter metadataExporter,
               IIconManager iconManager,
               IPopupManager popupManager,
               IBrokerServiceViews brokerServiceViews,
               IProjectManager projectManager,
               IStorageUI storageUI,
               IToolWindowManager toolWindowManager,
               IClipboard clipboard,
               IModelerSettingsManager modelerSettingsManager,
               IUIFrameworkControlFactory uiFrameworkControlFactory,
               IConflictStatusBarFactory conflictStatusBarFactory,
               ConsumedKafkaService service
               ) : base(service, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            // The view is built before Init so its Form exists to pass in. The view itself is not
            // kept in a field.
            var consumedKafkaServiceView = new ConsumedKafkaServiceView(dialogs, metadataExporter, iconManager, popupManager, brokerServiceViews, storageUI, service);
            Init(consumedKafkaServiceView.Form);
        }
    }
}
