using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates
{
    /// <summary>
    /// Exported through MEF as an IStorageTypeConvertersProvider, and a service of the container, which
    /// registers every class of that interface.
    /// </summary>
    [Export(typeof(IStorageTypeConvertersProvider))]
    [Service]
    internal class DocumentTemplateStorageTypeConvertersProvider : StorageTypeConvertersProvider
    {
        public override void Init()
        {
            // Calls the base first so the base registrations exist before the template identifier
            // converter is added.
            base.Init();

            RegisterFromString<DocumentTemplateIdentifier>();
        }
    }
}
