/*
 * Lazily yields the layouts a form sits in, starting with its own layout and moving to each
 * layout's own layout, until one has none.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
    internal static class FormWithLayoutExtensions
    {
        public static IEnumerable<Layout> GetParentLayouts(this IFormWithLayout form)
        {
            var layout = form.LayoutCall?.Layout;
            while (layout != null)
            {
                yield return layout;
                layout = layout.LayoutCall?.Layout;
            }
        }
    }
}
