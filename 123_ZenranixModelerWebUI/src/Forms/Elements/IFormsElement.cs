/*
 * Declares a document object with a settable forms element container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Elements {
    public interface IFormsElement : IDocumentObject {
        IFormsElementContainer Container { get; set; }
    }
}
