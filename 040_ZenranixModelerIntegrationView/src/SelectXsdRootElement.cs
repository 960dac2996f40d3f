/*
 * Wizard page for picking one root element of an XML schema, with a tree preview of the chosen
 * element's structure. The combo box stores the choice in rootElement, and the user control's
 * update callback redraws the preview from it. Next creates an import mapping in the wizard's
 * module and moves on to the element selection page built from that mapping, the schema and the
 * root.
 */
using System.Diagnostics.CodeAnalysis;
using Aga.Controls.Tree;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling")]
    internal class SelectXsdRootElement : MappingWizardForm, IHasNextWizardForm
    {
        private readonly MxXmlSchema xmlSchema;
        private readonly IImportMappingDocumentType importMappingDocumentType;
        private IElement rootElement;
        private ElementTreeControl elementTreeControl;

        public SelectXsdRootElement(DomainModelMappingWizard wizard, MxXmlSchema xmlSchema, IImportMappingDocumentType importMappingDocumentType)
            : base(wizard)
        {
            this.importMappingDocumentType = importMappingDocumentType;
            this.xmlSchema = xmlSchema;
        }

        public override string Title
        {
            get { return "Select Root Element"; }
        }

        private ElementTreeControl CreateControl()
        {
            // Kept in a field so UpdateControl can reach the control created through the form
            // framework.
            elementTreeControl = new ElementTreeControl(MappingType.DomainModel);
            return elementTreeControl;
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("The XML schema you have chosen has multiple root elements (or none). Select the one that you wish to map.");
            formSpec
                .AddComboBox("Root element", xmlSchema.RootElements, element => element.LocalName)
                .Get(() => rootElement)
                .Set(v => rootElement = v);
            formSpec.AddUserControl(CreateControl, _ => UpdateControl(), null, 250).Resizable();
        }

        private void UpdateControl()
        {
            // Nothing to preview until a root element is chosen.
            if (rootElement == null)
                return;

            // Built as an import node and placed as the only root of the preview tree.
            ElementNode elementNode = new XmlElementNode(rootElement, isImport: true);
            var wsdlElementsTree = new CheckedTree<ElementNode>(elementNode);

            elementTreeControl.CreateTreeView(wsdlElementsTree, MappingType.DomainModel);
        }

        public bool IsNextButtonEnabled()
        {
            return true;
        }

        public bool Skip()
        {
            return false;
        }

        public IWizardForm Next(bool skip)
        {
            // Without a root element, Next logs a message and returns null in place of a page.
            if (rootElement == null)
            {
                Log.Info("Please select a root element.");
                return null;

            }

            // Each call replaces Wizard.ImportMapping with a new mapping whose name comes from the
            // schema name through GetUniqueDocumentName.
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, Wizard.Module.GetUniqueDocumentName(importMappingDocumentType, xmlSchema.Name));

            var viewModel = new ElementsViewModelGenerator().CreateFromXsd(Wizard.ImportMapping, xmlSchema, rootElement);
            return Wizard.FormFactory.CreateSelectElementsView(viewModel);
        }
    }
}
