/*
 * Registers the task queue document type as a service. It supplies the display name and builds
 * each queue identifier from the owning module's identifier plus the queue name.
 */
namespace Zenranix.Modeler.Queues;

[Zenranix.Modeler.Utility.Service]
public class QueueDocumentType : Zenranix.Modeler.Common.NamedDocumentType<Queue>
{
    public override Zenranix.Modeler.Internationalization.LocalizableString Name
    {
        get
        {
            return (Zenranix.Modeler.Internationalization.LocalizableString)"Task queue";
        }
    }

    public override Zenranix.Modeler.Common.Identifier CreateIdentifier (Zenranix.Modeler.Core.IModule module, string name)
    {
        return new QueueIdentifier(module.Identifier, name);
    }
}
