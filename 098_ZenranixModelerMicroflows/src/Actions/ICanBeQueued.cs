/*
 * Document objects whose queue settings can be read and replaced; implementers must also supply
 * undo-manager and context access.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
    public interface ICanBeQueued : IDocumentObject, IUndoManagerProvider, IHasContext
    {
        public QueueSettings QueueSettings { get; set; }
    }
}
