/*
 * Declares a document object with a settable icon.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Icons {

    public interface IIconProvider: IDocumentObject {
        Icon Icon { get; set; }
    }
}
