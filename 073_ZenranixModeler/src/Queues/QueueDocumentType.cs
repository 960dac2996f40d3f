/*
 * Registers task queues as a named document type without a view and gives them the display name
 * "Task Queue". It builds QueueIdentifier values from the owning module's identifier and the
 * document name.
 */
namespace Zenranix.Modeler.Queues
{
    using System.Windows.Forms;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.Utility;

    [Service]
    public class QueueDocumentType : NamedDocumentTypeNoView<Queue>
    {
        public override string Name => "Task Queue";

        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new QueueIdentifier(module.Identifier, name);
        }
    }
}
