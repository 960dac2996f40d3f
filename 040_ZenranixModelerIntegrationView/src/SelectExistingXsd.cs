/*
 * Lets the user pick an existing MxXmlSchema from the module, then routes the same way as the
 * new-schema page. A schema with zero or several root elements goes to root-element selection. A
 * schema with exactly one root gets a uniquely named ImportMapping on the wizard and an elements
 * view model for the next page. The selector control writes each chosen schema into xmlSchema and
 * rebuilds the page; a completed selection asks the wizard to advance.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Integration.View
{
    internal class SelectExistingXsd : MappingWizardForm, IHasNextWizardForm
    {
        private readonly IImportMappingDocumentType importMappingDocumentType;
        /// <summary>
        /// Holds the last selection from the selector and is null until a schema is chosen.
        /// </summary>
        private MxXmlSchema xmlSchema;

        public SelectExistingXsd(DomainModelMappingWizard wizard, IImportMappingDocumentType importMappingDocumentType) : base(wizard)
        {
            this.importMappingDocumentType = importMappingDocumentType;
        }

        public override string Title => "Existing XML Schema";

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Select the XML schema that you want to map.");

            var module = Wizard.Module;
            // The initial selection is derived from xmlSchema, so it reflects any schema chosen
            // before the contents were rebuilt.
            var initialSelection = CommonSelectors.GetInitialSelection(xmlSchema, module);
            var nodes = module.GetDocumentNodes<MxXmlSchema>();

            formSpec.AddUserControl(() =>
            {
                var generalSelectorControl = new GeneralSelectorControl();
                generalSelectorControl.Init<MxXmlSchema>(nodes, false, initialSelection);
                generalSelectorControl.SelectionChanged += o =>
                {
                    // The cast with as leaves xmlSchema null for anything that is not a schema,
                    // and Next then refuses to continue.
                    xmlSchema = o as MxXmlSchema;
                    // xmlSchema is updated before RebuildContents so the rebuilt page uses the new
                    // choice.
                    controller.RebuildContents();
                };
                // A completed selection, as opposed to a mere change, tries to move to the next
                // page right away.
                generalSelectorControl.SelectionMade += o => controller.NextIfPossible();

                return generalSelectorControl;
            }, height: DomainModelMappingWizard.CONTROL_HEIGHT).Resizable();
        }

        public bool IsNextButtonEnabled() => true;

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            // Without a chosen schema, Next logs a hint and returns null.
            if (xmlSchema == null)
            {
                Log.Info("Please select an XML schema document.");
                return null;
            }

            if (xmlSchema.RootElements.Count() != 1)
            {
                return Wizard.FormFactory.CreateSelectXsdRootElement(xmlSchema);
            }

            // The new mapping is named after the schema and made unique among import-mapping
            // documents before the view model is built from it.
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, Wizard.Module.GetUniqueDocumentName(importMappingDocumentType, xmlSchema.Name));
            var viewModel = new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, xmlSchema, null);

            return Wizard.FormFactory.CreateSelectElementsView(viewModel);
        }
    }
}
