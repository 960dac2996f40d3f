/*
 * Wraps one root schema element in a single-root schema tree for the element selection step.
 * Automatic checking of parents and children, and validation of unchecking, are both turned off.
 */
namespace  Zenranix.Modeler.Integration.MappingWizard
{
    public class SelectXsdElementsViewModel
    {
        private readonly SchemaTreeViewModel schemaTreeViewModel;

        public SelectXsdElementsViewModel(Element rootElement)
        {
            // Nodes created under this root copy both flags when they are constructed, so the
            // whole tree keeps them off.
            var schemaTreeNodeViewModel = new SchemaNodeViewModel(rootElement) { AllowAutoInheritanceCheck = false, AllowValidation = false };
            schemaTreeViewModel = new SchemaTreeViewModel(schemaTreeNodeViewModel);
        }

        public SchemaTreeViewModel SchemaTreeViewModel
        {
            get
            {
                return this.schemaTreeViewModel;
            }
        }
    }
}
