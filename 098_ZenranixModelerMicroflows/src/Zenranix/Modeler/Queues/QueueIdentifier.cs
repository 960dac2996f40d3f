/*
 * Identifier for a Queue document, formed from its parent module identifier and a queue name.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Utility.UIName("Queue")]
public class QueueIdentifier : Zenranix.Modeler.Common.NamedDocumentIdentifier<QueueIdentifier, Queue>
{
    public QueueIdentifier (Zenranix.Modeler.Projects.ModuleIdentifier parentId, string name) : base(parentId, name)
    {
    }
}
