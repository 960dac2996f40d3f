using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Interface for microflow actions that execute some sort of document.
    /// </summary>
    public interface ICallAction<out TDocumentCall>: ICallAction where TDocumentCall : IDocumentCall {
        /// <summary>
        /// Hides the base property with a specifically typed call; the type parameter is covariant.
        /// </summary>
        new TDocumentCall DocumentCall { get; }
    }
}
