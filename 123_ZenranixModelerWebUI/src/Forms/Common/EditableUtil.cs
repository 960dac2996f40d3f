/*
 * Treats an element as editable unless its nearest containing entity context, or any context
 * enclosing it, is not editable.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public static class EditableUtil
    {
        public static bool IsInEditableContext(this IDocumentObject element)
        {
            return element.FindContaining<IEntityContext>().Apply(p => p.Editable && p.IsInEditableContext(), true);
        }
    }
}
