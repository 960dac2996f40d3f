using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Step that picks a web service operation from a tree; the import mapping made from the
    /// chosen operation maps its response. Subclasses say which web services the tree shows.
    /// </summary>
    internal abstract class SelectOperation : MappingWizardForm, IHasNextWizardForm
    {
        private readonly IImportMappingDocumentType importMappingDocumentType;
        private IOperationInfo selection;

        protected SelectOperation(DomainModelMappingWizard wizard, IIconManager iconManager, IImportMappingDocumentType importMappingDocumentType)
            : base(wizard)
        {
            IconManager = iconManager;
            this.importMappingDocumentType = importMappingDocumentType;
        }

        protected IIconManager IconManager { get; }

        protected abstract WsdlTreeModel TreeModel { get; }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Select the web service operation that you want to map.");

            var nodes = TreeModel.GetNodesLegacy();

            formSpec.AddUserControl(() =>
            {
                var generalSelectorControl = new GeneralSelectorControl();
                // Reuses the previous pick, so going back and forth keeps the selection.
                generalSelectorControl.Init<IOperationInfo>(nodes, false, selection);
                // A selection that is not an operation sets the field to null, which blocks Next.
                generalSelectorControl.SelectionChanged += o =>
                {
                    selection = o as IOperationInfo;
                    controller.RebuildContents();
                };
                generalSelectorControl.SelectionMade += o => controller.NextIfPossible();

                return generalSelectorControl;
            }, height: DomainModelMappingWizard.CONTROL_HEIGHT).Resizable();
        }

        /// <summary>
        /// Only operations whose response is an object type can be mapped to entities.
        /// </summary>
        public bool IsNextButtonEnabled() => selection?.ResponseBodyElement?.IsObjectType == true;

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            var serviceInfo = selection.Container;

            // The mapping name joins web service, service and operation names, made unique in the
            // module.
            var name = Wizard.Module.GetUniqueDocumentName(importMappingDocumentType,
                selection.ImportedWebServiceIdentifier.Name + "_" + serviceInfo.Name + "_" + selection.Name);
            Wizard.ImportMapping = new ImportMapping(Wizard.Module, name)
            {
                ImportedWebServiceId = selection.ImportedWebServiceIdentifier,
                ServiceName = serviceInfo.Name,
                OperationName = selection.Name
            };

            return Wizard.FormFactory.CreateSelectElementsView(new SelectXsdElementsViewModel(selection.ResponseBodyElement));
        }
    }
}
