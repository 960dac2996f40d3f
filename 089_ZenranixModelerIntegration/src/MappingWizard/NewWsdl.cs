/*
 * Wizard page for importing a new web service from a WSDL given by URL or file. It builds an
 * ImportedWebService up front and fills it in only when the user moves on. A SourceSelector holds
 * the chosen source, and GenerateName derives a default document name unless the user has typed
 * one. That happens whenever the selector's WSDL URL changes or the URL text box is edited. Next
 * first validates the name and the WSDL, then copies the name, URL and description onto the
 * service and hands it to SelectNewWsdlOperation.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    internal class NewWsdl : MappingWizardForm, IHasNextWizardForm
    {
        private readonly ImportedWebService importedWebService;
        private readonly SourceSelector sourceSelector;
        /// <summary>
        /// Set once the user edits the Name box; from then on GenerateName leaves the name alone,
        /// so a later URL change cannot overwrite what was typed.
        /// </summary>
        private bool customName;
        private string name = "";

        public NewWsdl(DomainModelMappingWizard wizard) : base(wizard)
        {
            // The service is created with the still empty name and is renamed in
            // CreateImportedWebservice once the user continues.
            this.importedWebService = new ImportedWebService(wizard.Module, this.name);
            this.sourceSelector = new SourceSelector(this.importedWebService);
            this.sourceSelector.CurrentWsdlUrlChanged += () =>
            {
                var url = this.sourceSelector.CurrentWsdlUrl;
                GenerateName(url);
            };
        }

        public ImportedWebService ImportedWebService
        {
            get { return this.importedWebService; }
        }

        public SourceSelector SourceSelector
        {
            get { return this.sourceSelector; }
        }

        private void GenerateName([CanBeNull] string url)
        {
            if (this.customName)
            {
                return;
            }

            try
            {
                // Keeps only the leading letters of the last path segment, so a URL ending in the
                // segment "Weather2.asmx" gives "Weather", which is then made unique among
                // imported web service documents. A null or unparsable URL makes the Uri
                // constructor throw, and the catch below keeps the previous name.
                var newName = new string(new Uri(url).Segments.Last().TakeWhile(char.IsLetter).ToArray());
                this.name = Wizard.Module.GetUniqueDocumentName(ImportedWebServiceDocumentType.Instance, newName);
            }
            catch (Exception)
            {
                // url could not be parsed, do not generate a new name
            }
        }

        #region IHasNextWizardForm Members

        public override string Title
        {
            get
            {
                return "New Web Service Operation";
            }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            GroupBaseUtil.AddLabel(formSpec, "Choose the web service operation that you want to define a mapping for.");

            var grp = GroupBaseUtil.AddGroupBox(formSpec, "Web service Description");

            GroupBaseUtil.AddRadioButtonsBool(grp, "WSDL source", "URL", "File")
                .Get(() => this.sourceSelector.UrlNotFileSource)
                .Set(v => this.sourceSelector.UrlNotFileSource = v);

            // Only one of the two inputs is built, chosen by the source flag as it stands when the
            // controls are collected.
            if (this.sourceSelector.UrlNotFileSource)
            {
                GroupBaseUtil.AddTextBox(grp, "URL").Get(() => this.sourceSelector.WebUrl).Set(v =>
                {
                    this.sourceSelector.WebUrl = v;
                    GenerateName(v);
                });
            }
            else
            {
                this.sourceSelector.AddFileSelector(grp);
            }

            GroupBaseUtil.AddTextBox(GroupBaseUtil.AddGroupBox(formSpec, "General"), "Name").Get(() => this.name).Set(v =>
            {
                this.name = v;
                this.customName = true;
            });
        }

        /// <summary>
        /// Tests the first form, validates the URL
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            Result<string> ws = sourceSelector.GetWsdlURLFromUI();
            return ws.Successful;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            // When ShowErrorDialog reports a problem, returning null keeps the wizard on this
            // page; the name is checked before the service is changed, so a rejected name leaves
            // it untouched.
            var result = Wizard.Module.ValidateNewDocumentName(name, ImportedWebServiceDocumentType.Instance);
            if (result.ShowErrorDialog())
            {
                return null;
            }

            // This call will also assert validity of the wsdl file, which results in a nice error message box
            if (!sourceSelector.BeforeCommit())
            {
                return null;
            }

            CreateImportedWebservice(this.name);
            return new SelectNewWsdlOperation(Wizard, this.importedWebService);
        }

        public void CreateImportedWebservice(string serviceName)
        {
            // Trims the name and copies the source selector's current URL and description onto the
            // service created in the constructor.
            this.importedWebService.UnsafeRename(serviceName.Trim());
            this.importedWebService.WsdlUrl = this.sourceSelector.CurrentWsdlUrl;
            this.importedWebService.Description = this.sourceSelector.CurrentDescription;
        }
        #endregion
    }
}
