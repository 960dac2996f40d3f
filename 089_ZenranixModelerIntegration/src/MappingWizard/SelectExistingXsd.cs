/*
 * Wizard page for choosing an XML schema document already in the module and continuing to root
 * element or element selection for it. A selector control lists the module's schema documents.
 * Each selection change stores the pick and rebuilds the page, and confirming a pick asks the
 * wizard to advance. Next follows the same root element rule as NewXsd.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.WindowsShell;
using GroupBaseUtil = Zenranix.Modeler.Utility.Forms.GroupBaseUtil;

namespace Zenranix.Modeler.Integration.MappingWizard
{
    internal class SelectExistingXsd : MappingWizardForm, IHasNextWizardForm
    {
        private MxXmlSchema xmlSchema;

        public SelectExistingXsd(DomainModelMappingWizard wizard) : base(wizard)
        {
        }

        public override string Title
        {
            get
            {
                return "Existing XML Schema";
            }
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            GroupBaseUtil.AddLabel(formSpec, "Select the XML schema that you want to map.");

            IModule module = Wizard.Module;
            // Passing the current field lets a revisited page start with the schema picked before.
            var initialSelection = CommonSelectors.GetInitialSelection(xmlSchema, module);
            var schemaNodes = module.GetDocumentNodes<MxXmlSchema>();
            GroupBaseUtil.AddUserControl(formSpec, () =>
            {
                var control = new GeneralSelectorControl();
                control.Init<MxXmlSchema>(schemaNodes, false, initialSelection);
                control.SelectionChanged += o =>
                {
                    // The as cast turns any selection that is not a schema into null, which
                    // disables Next.
                    xmlSchema = o as MxXmlSchema;
                    controller.RebuildContents();
                };
                control.SelectionMade += o =>
                {
                    controller.NextIfPossible();
                };
                return control;
            }, height: 300).Resizable(true);
        }

        /// <summary>
        /// Tests the wizard form, checks whether the wizard form has been completed and whether the 'Next' button has to be enabled or not.
        /// </summary>
        /// <returns>A <see cref="bool"/> value, whether the 'next' button has to be enabled or not.</returns>
        public bool IsNextButtonEnabled()
        {
            return this.xmlSchema != null;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            // Relies on a schema having been picked, which IsNextButtonEnabled requires. Zero or
            // several roots go to SelectXsdRootElement; a single root creates the ImportMapping
            // named after the schema and opens element selection.
            var rootElements = xmlSchema.GetRootElements();
            if (rootElements.Count != 1)
            {
                return new SelectXsdRootElement(Wizard, xmlSchema);
            }
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, Wizard.Module.GetUniqueDocumentName(ImportMappingDocumentType.Instance, xmlSchema.Name));
            var viewModel = new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, xmlSchema);
            return new SelectXsdElementsView(Wizard, viewModel);
        }
    }
}
