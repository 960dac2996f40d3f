/*
 * Resolves local identifiers to the widget, form parameter or local variable of that name inside
 * the identifier's own document. Parameters and variables are looked up only when the document is
 * of a kind that holds them, and null is returned otherwise. Widgets are searched in the form
 * first, with ResolveUncached as the fallback.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class LocalIdentifierUtil
    {
        [CanBeNull]
        public static Widget Resolve(this LocalIdentifier<Widget> widgetId)
        {
            // The document is cast through object to FormBase, so a document that is not a
            // FormBase throws InvalidCastException rather than yielding null.
            var widgets = ((FormBase)(object)widgetId.GetDocument()).GetWidgets(widgetId.Name);
            if (widgets.Count() > 1)
            {
                // Cannot resolve; no uniquely identifiable widget in the document.
                return null;
            }

            var widget = widgets.SingleOrDefaultSafe();

            // When no widget in the form carries the name, resolution falls back to
            // ResolveUncached instead of returning null.
            return widget ?? widgetId.ResolveUncached();
        }

        [CanBeNull]
        public static T Resolve<T>(this LocalIdentifier<T> parameterId) where T : class, IFormParameter
        {
            // A document that is not an ICallableForm yields null, and a parameter found by name
            // but not of type T also yields null through the as cast.
            return parameterId.GetDocument() is ICallableForm form ? form.Parameters.SingleOrDefaultSafe(p => p.Name == parameterId.Name) as T : null;
        }

        [CanBeNull]
        public static LocalVariable Resolve(this LocalIdentifier<LocalVariable> parameterId)
        {
            return parameterId.GetDocument() is IHasLocalVariables context ? context.Variables.SingleOrDefaultSafe(p => p.Name == parameterId.Name) : null;
        }
    }
}
