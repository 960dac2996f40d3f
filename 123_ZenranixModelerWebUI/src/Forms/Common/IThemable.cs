/*
 * Declares a document object that exposes its appearance, read-only.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Common {
    public interface IThemable : IDocumentObject {
        Appearance Appearance { get; }
    }
}
