/*
 * Service that opens a module's security document as a modal form. It keeps the name editor and
 * usages provider it is given. Both are passed, with the document, to each new ModuleSecurityForm,
 * which uses them for role names and plugin tabs.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Security
{
    [Service]
    public class ModuleSecurityViewProvider : ModalDocumentViewProvider<ModuleSecurity>
    {
        private readonly INameEditor nameEditor;
        private readonly IUsagesProvider usagesProvider;

        public ModuleSecurityViewProvider(IModalEditorUI modalEditorUI, INameEditor nameEditor, IUsagesProvider usagesProvider) : base(modalEditorUI)
        {
            this.nameEditor = nameEditor;
            this.usagesProvider = usagesProvider;
        }

        protected override IModalPropertiesSpec CreatePropertiesSpec(ModuleSecurity document)
        {
            return new ModuleSecurityForm(document, nameEditor, usagesProvider);
        }
    }
}
