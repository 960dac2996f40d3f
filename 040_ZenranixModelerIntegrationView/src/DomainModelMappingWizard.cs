/*
 * Runs a multi-page wizard that builds an import mapping from either a web service or an XML
 * schema. The constructor passes its dependencies to a MappingWizardFormFactory, and each page
 * uses that factory to create the page that follows it. ShowDialog opens the wizard on the page
 * returned by CreateWsdlOrXsd. Pages share state through the wizard: Module, the ImportMapping
 * they assign, and the visited forms in History, which is where the chosen operation, the new
 * schema and the XSD path are looked up. Opening, finishing and cancelling each send an analytics
 * event that carries the same wizardId.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.View.Analytics;
using Zenranix.Modeler.Integration.View.MappingWizard;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    public class DomainModelMappingWizard : WizardFormSpec, IDomainModelMappingWizard
    {
        /// <summary>
        /// Public because SelectElementsView and SelectExistingXsd use it as their user-control
        /// height. It also serves as the dialog's minimum height.
        /// </summary>
        public const int CONTROL_HEIGHT = 300;
        private const int DIALOG_WIDTH = 768;

        private readonly IAnalyticsEventManager analyticsEventManager;
        /// <summary>
        /// A new value is made per wizard instance, so the opened and closed events of one run
        /// carry the same id.
        /// </summary>
        private readonly Guid wizardId;

        public DomainModelMappingWizard(IModule module, ImportedWebServiceDocumentType importedWebServiceDocumentType, IAskForCredentialsFactory askForCredentialsFactory, IDialogManager dialogManager, IDialogs dialogs, IIconManager iconManager, IImportMappingDocumentType importMappingDocumentType, IMxXmlSchemaDocumentType mxXmlSchemaDocumentType, IWsdlCompiler wsdlCompiler, IAnalyticsEventManager analyticsEventManager) : base()
        {
            this.analyticsEventManager = analyticsEventManager;
            // Passing this gives every page created by the factory a way back to the wizard's
            // Module, FormFactory and ImportMapping.
            FormFactory = new MappingWizardFormFactory(this, importedWebServiceDocumentType, askForCredentialsFactory, dialogManager, dialogs, iconManager, importMappingDocumentType, mxXmlSchemaDocumentType, wsdlCompiler);
            Module = module;
            wizardId = Guid.NewGuid();
        }

        internal MappingWizardFormFactory FormFactory { get; }

        public void ShowDialog()
        {
            // The first page must be set before the dialog is shown so the dialog opens on it.
            var first = FormFactory.CreateWsdlOrXsd();
            SetForm(first);
            DialogUtils.ShowDialog(this);
        }

        /// <summary>
        /// The History lookups below only find forms that have been pushed here.
        /// </summary>
        public void PushToHistory(IHasNextWizardForm form)
        {
            history.Push(form);
        }

        public override int Width => DIALOG_WIDTH;

        protected override int MinimumHeight => CONTROL_HEIGHT;

        public IModule Module { get; }

        public IImportMapping ImportMapping { get; set; }

        /// <summary>
        /// True only when the mapping has exactly one root element. ImportMapping must already be
        /// set, as NewXsd and SelectExistingXsd do before element selection; otherwise this throws
        /// a null reference exception.
        /// </summary>
        public bool CanGenerateMicroflow => this.ImportMapping.RootMappingElements.Count == 1;

        /// <summary>
        /// Returns the first SelectNewOperation in History, or null if that page was never pushed.
        /// </summary>
        internal SelectNewOperation SelectNewOperation => History.OfType<SelectNewOperation>().FirstOrDefault();

        /// <summary>
        /// Null whenever no SelectNewOperation form is in History, for example on the XSD path.
        /// </summary>
        public IImportedWebService ImportedWebService => SelectNewOperation?.ImportedWebService;

        internal NewXsd NewXsd => History.OfType<NewXsd>().FirstOrDefault();

        public MxXmlSchema Schema => NewXsd?.Schema;

        /// <summary>
        /// True once either XSD page, new or existing, is in History.
        /// </summary>
        public bool UsingXsd => History.Any(f => f is NewXsd || f is SelectExistingXsd);

        public override bool OnOKPressed()
        {
            // Only an OK press with the finish button enabled reports a completed run (true).
            // Other OK presses send no event.
            if (IsFinishButtonEnabled)
            {
                analyticsEventManager.SendEvent(() => new MappingWizardClosedAnalyticsEvent(wizardId, true));
            }

            return base.OnOKPressed();
        }

        public override void OnCancelPressed()
        {
            // Every cancel reports false, whichever page is showing.
            analyticsEventManager.SendEvent(() => new MappingWizardClosedAnalyticsEvent(wizardId, false));

            base.OnCancelPressed();
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            // The opened event is sent before the base class handles the shown form.
            analyticsEventManager.SendEvent(() => new MappingWizardOpenedAnalyticsEvent(wizardId));

            base.OnShown(form);
        }
    }
}
