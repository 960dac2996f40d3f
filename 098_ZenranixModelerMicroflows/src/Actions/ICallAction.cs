using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Interface for microflow actions that execute some sort of document.
    /// </summary>
    public interface ICallAction: IMicroflowAction, IUndoManagerProvider, IHasContext {
        /// <summary>
        /// Describes the called document and its parameter mappings.
        /// </summary>
        IDocumentCall DocumentCall { get; }
    }
}
