/*
 * Declares a forms element that is also a named object, with a settable name and a name prefix.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets {
    public interface INamedElement : INamedObject, INamedDocumentObject, IFormsElement {
        string GetNamePrefix();
        string Name { get; set; }
    }
}
