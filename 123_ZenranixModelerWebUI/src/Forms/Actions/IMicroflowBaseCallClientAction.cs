/*
 * Declares a document object exposing a read-only action container.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions {
    public interface IMicroflowBaseCallClientAction : IDocumentObject {
        IActionContainer Container { get; }
    }
}
