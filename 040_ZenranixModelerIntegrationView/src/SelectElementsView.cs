/*
 * Shows the element tree of a SelectXsdElementsViewModel in an ElementTreeControl for an import
 * mapping, then passes the first root node to the icon-selection page. CollectControls hands
 * CreateControl to the form, and each call of CreateControl builds a new tree control and stores
 * it in elementTreeControl. Next validates only the first root node before moving on.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Integration.View
{
    internal class SelectElementsView : MappingWizardForm, IHasNextWizardForm
    {
        private readonly SelectXsdElementsViewModel selectXsdElementsViewModel;
        private ElementTreeControl elementTreeControl;

        public SelectElementsView(DomainModelMappingWizard wizard, SelectXsdElementsViewModel selectXsdElementsViewModel) : base(wizard)
        {
            this.selectXsdElementsViewModel = selectXsdElementsViewModel;
        }

        public override string Title => "Select Elements";

        private ElementTreeControl CreateControl()
        {
            elementTreeControl = new ElementTreeControl();
            elementTreeControl.CreateTreeView(selectXsdElementsViewModel.ElementTree, MappingType.Import);
            return elementTreeControl;
        }

        public override void CollectControls(IGroup formSpec, WizardFormSpec controller)
        {
            formSpec.AddLabel("Choose the elements that you want to map.");
            // Uses the wizard's shared control height and can be resized with the dialog.
            formSpec.AddUserControl(CreateControl, height: DomainModelMappingWizard.CONTROL_HEIGHT).Resizable();
        }

        public bool Skip() => false;

        public IWizardForm Next(bool skip)
        {
            // Only the first root node is checked. If it fails Validate, Next returns null and no
            // icon page is created.
            var root = selectXsdElementsViewModel.ElementTree.RootNodes[0];
            if (root != null && !root.Validate())
                return null;
            return Wizard.FormFactory.CreateSelectIcon(selectXsdElementsViewModel.ElementTree.RootNodes[0]);
        }

        public bool IsNextButtonEnabled() => true;
    }
}
