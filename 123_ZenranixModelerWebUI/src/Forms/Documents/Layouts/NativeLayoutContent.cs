// The content of a native layout (stored as Forms$NativeLayoutContent), written from its callers with the member the
// built files call: the placeholder on the right of the page header. It is another generation's layout content: the
// built Layout holds its widgets itself and makes none, so no placeholder stands in one.
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    public abstract class NativeLayoutContent : DocumentObject<IDocumentObject>
    {
        protected NativeLayoutContent(IDocumentObject container) : base(container)
        {
        }

        /// <summary>
        /// The placeholder whose widgets (buttons) the native client shows on the right of the header; null when
        /// the layout has none.
        /// </summary>
        public abstract Placeholder RightHeaderPlaceholder { get; }
    }
}
