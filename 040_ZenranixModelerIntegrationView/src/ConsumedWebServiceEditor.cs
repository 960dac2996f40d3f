/*
 * Builds the tabbed editor for a consumed web service. The base class receives the document and
 * the shared editor services. After the base is constructed, the remaining services go into a
 * ConsumedWebServiceSpec, which Init installs in the editor.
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

namespace Zenranix.Modeler.Integration.View
{
    class ConsumedWebServiceEditor : UIFrameworkTabbedEditor
    {
        public ConsumedWebServiceEditor(
            IImportedWebService service,
            IAskForCredentialsFactory askForCredentialsFactory,
            IClipboard clipboard,
            IDialogManager dialogManager,
            IDialogs dialogs,
            IIconManager iconManager,
            IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IUIFrameworkControlFactory uiFrameworkControlFactory,
            IWsdlCompiler wsdlCompiler,
            IConflictStatusBarFactory conflictStatusBarFactory)
            : base(service, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            // Credentials, dialogs, icons and the WSDL compiler are passed only to the spec, not
            // to the base editor.
            var spec = new ConsumedWebServiceSpec(service, iconManager, wsdlCompiler, dialogManager, dialogs, askForCredentialsFactory);
            Init(spec);
        }
    }
}
