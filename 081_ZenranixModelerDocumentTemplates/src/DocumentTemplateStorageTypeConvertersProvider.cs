using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.DocumentTemplates
{
    /// <summary>
    /// Exported through MEF as an IStorageTypeConvertersProvider so it is discovered by composition
    /// rather than by explicit registration.
    /// </summary>
    [Export(typeof(IStorageTypeConvertersProvider))]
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
