/*
 * Declares a form base with a settable layout call.
 */
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases {
    public interface IFormWithLayout: IFormBase {
        LayoutCall LayoutCall { get; set; }
    }
}
