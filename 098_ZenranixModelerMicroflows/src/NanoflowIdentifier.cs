/*
 * Identifies a nanoflow by its module identifier and name, and resolves to a Nanoflow.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [UIName("Nanoflow")]
    public class NanoflowIdentifier : NamedDocumentIdentifier<NanoflowIdentifier, Nanoflow>
    {
        public NanoflowIdentifier(ModuleIdentifier moduleIdentifier, string nanoflowName)
            : base(moduleIdentifier, nanoflowName)
        {
        }
    }
}
