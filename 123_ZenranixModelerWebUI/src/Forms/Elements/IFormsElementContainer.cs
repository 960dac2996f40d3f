/*
 * Declares a container that removes a non-null child, and a widget container that also replaces a
 * widget child with a sequence of replacement widgets; the fix flag defaults to true.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Elements {
    public interface IFormsElementContainer : IDocumentObject {
        void RemoveChild([NotNull] IFormsElement child);
    }

    public interface IWidgetContainer : IFormsElementContainer {
        void ReplaceChild([NotNull] IWidget child, [NotNull] IEnumerable<IWidget> replacements, bool fix = true);
    }
}
