/*
 * Typed identifier for a Queue document, made from its module's identifier and the queue's name;
 * all behaviour comes from the generic base.
 */
namespace Zenranix.Modeler.Queues
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    [UINameAttribute("Queue")]
    public class QueueIdentifier : NamedDocumentIdentifier<QueueIdentifier, Queue>
    {

        public QueueIdentifier(Zenranix.Modeler.Projects.ModuleIdentifier parentId, string name) : base(parentId, name)
        {
        }
    }
}
