/*
 * Abstract base for legacy drop zones. Each one holds a single Widget stored in the database and
 * acts as an IWidgetContainer for it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Conversion
{
    public abstract class OldDropZone : DocumentObject<IDocumentObject>, IWidgetContainer
    {
        protected OldDropZone(IDocumentObject container) : base(container)
        {
        }

        #region Modeler properties

        [ModelProperty("Widget", RetentionType.StoreInDatabase)]
        public Widget Widget { get; set; }

        #endregion

        public void RemoveChild(IFormsElement child)
        {
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Single requires exactly one replacement and throws InvalidOperationException for
            // zero or several. The fix argument is not passed on.
            ReplaceChild(child, replacements.Single());
        }

        public void ReplaceChild(IWidget child, IWidget replacement)
        {
        }
    }
}
