/*
 * Registers Java actions as a named document type with a display name and the page-resources
 * category. It builds each action's identifier from the owning module's identifier and the action
 * name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    public class JavaActionDocumentType : NamedDocumentType<JavaAction>
    {
        #region NamedDocumentType members

        public override LocalizableString Name => (LocalizableString)"Java action";

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            // The name is passed through as given, so two actions in one module with the same name
            // get identifiers built from the same parts.
            return new JavaActionIdentifier(module.Identifier, name);
        }

        #endregion
    }

    [UIName("Java action")]
    public class JavaActionIdentifier : NamedDocumentIdentifier<JavaActionIdentifier, JavaAction>
    {
        public JavaActionIdentifier(ModuleIdentifier moduleIdentifier, string actionName) :
            base(moduleIdentifier, actionName)
        {
        }
    }
}
