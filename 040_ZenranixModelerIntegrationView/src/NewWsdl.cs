/*
 * Collects a WSDL source (a URL or a file) and a document name for a new imported web service,
 * then moves on to the operation-selection page for that service. The ImportedWebService is
 * created at construction and handed to a WsdlSourceSelector. Whenever the selector's current URL
 * changes, or a URL is typed, a name is derived from it unless the user has typed a name. Next
 * validates the name, checks the file or imports the WSDL from the URL, and only then renames the
 * service and copies the URL and description onto it.
 */
using System;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.View
{
    internal class NewWsdl : MappingWizardForm, IHasNextWizardForm
    {
        private readonly ImportedWebServiceDocumentType importedWebServiceDocumentType;
        private string name = "";
        /// <summary>
        /// Set as soon as the user edits the Name box. From then on, GenerateName leaves name
        /// unchanged.
        /// </summary>
        private bool customName;

        public NewWsdl(DomainModelMappingWizard wizard, ImportedWebServiceDocumentType importedWebServiceDocumentType, IAskForCredentialsFactory askForCredentialsFactory, IDialogManager dialogManager, IDialogs dialogs, IWsdlCompiler wsdlCompiler) : base(wizard)
        {
            this.importedWebServiceDocumentType = importedWebServiceDocumentType;
            ImportedWebService = new ImportedWebService(wizard.Module, name);

            WsdlSourceSelector = new WsdlSourceSelector(ImportedWebService, wsdlCompiler, dialogManager, dialogs, askForCredentialsFactory);
            // Hooked in the constructor so that a change made through the selector, not only a
            // typed URL, also refreshes the generated name.
            WsdlSourceSelector.CurrentWsdlUrlChanged += () =>
            {
                var url = WsdlSourceSelector.CurrentWsdlUrl;
                GenerateName(url);
            };
        }

        public IImportedWebService ImportedWebService { get; }
        public WsdlSourceSelector WsdlSourceSelector { get; }

        private void GenerateName(string url)
        {
            if (customName)
                return;
            try
            {
                var serviceName = new string(new Uri(url).Segments.Last().TakeWhile(char.IsLetter).ToArray());
                name = Wizard.Module.GetUniqueDocumentName(importedWebServiceDocumentType, serviceName);
            }
            catch (Exception)
            {
                //ignore
            }
        }

        public override string Title => "New Web Service Operation";

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Choose the web service operation that you want to define a mapping for.");

            var sourceGroup = formSpec.AddGroupBox("Web service Description");

            sourceGroup.AddRadioButtonsBool("WSDL source", "URL", "File", false).Get(() => WsdlSourceSelector.IsWebSource).Set(v => WsdlSourceSelector.IsWebSource = v);

            // Only one of the URL text box or the file selector is built, depending on IsWebSource
            // at the time controls are collected.
            if (WsdlSourceSelector.IsWebSource)
                sourceGroup.AddTextBox("URL").Get(() => WsdlSourceSelector.WebUrl.ToString()).Set(v =>
                {
                    WsdlSourceSelector.WebUrl = v;
                    // A typed URL triggers name generation directly, in addition to the
                    // CurrentWsdlUrlChanged handler.
                    GenerateName(v);
                });
            else
                WsdlSourceSelector.AddFileSelector(sourceGroup);

            formSpec.AddGroupBox("General").AddTextBox("Name").Get(() => name).Set(v =>
            {
                name = v;
                customName = true;
            });
        }

        public bool IsNextButtonEnabled() => true;

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            // Null is returned instead of a next page when the name fails validation. The source
            // checks below are then not run.
            if (ResultUtil.ShowErrorDialog(Wizard.Module.ValidateNewDocumentName(name, importedWebServiceDocumentType)))
                return null;

            // A file source must pass CheckFile(true); a web source must import successfully from
            // WebUrl. Either failure returns null.
            if (!WsdlSourceSelector.IsWebSource)
                if (!WsdlSourceSelector.CheckFile(true))
                    return null;

            if (WsdlSourceSelector.IsWebSource)
                if (!WsdlSourceSelector.TryImportWsdl(WsdlSourceSelector.WebUrl))
                    return null;

            // Renaming and copying the URL and description happen only after every check has
            // passed. A failed Next therefore leaves the service with its initial empty name.
            CreateImportedWebservice(name);

            return Wizard.FormFactory.CreateSelectNewOperation(ImportedWebService);
        }

        public void CreateImportedWebservice(string serviceName)
        {
            // The name is trimmed before renaming, so surrounding spaces typed in the Name box are
            // dropped.
            this.ImportedWebService.UnsafeRename(serviceName.Trim());
            this.ImportedWebService.WsdlUrl = WsdlSourceSelector.CurrentWsdlUrl;
            this.ImportedWebService.WsdlDescription = WsdlSourceSelector.CurrentWsdlDescription;
        }
    }
}
