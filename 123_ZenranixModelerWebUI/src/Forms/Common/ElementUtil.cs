using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// Placing widgets in the lists of their containers: the container becomes the widget's
    /// container, and with fix the names in the document are made unique again.
    /// </summary>
    public static class ElementUtil
    {
        /// <summary>
        /// Inserts the child at the index; with overwrite, the child replaces the one at the index.
        /// </summary>
        public static void InsertChild<T>(IFormsElementContainer container, IList<T> list, int index, T child, bool fix = false, bool overwrite = false)
            where T : class, IFormsElement
        {
            if (overwrite && index < list.Count)
                list[index] = child;
            else
                list.Insert(index, child);
            child.Container = container;
            if (fix)
                Fix(child);
        }

        public static void AddChild<T>(IFormsElementContainer container, IList<T> list, T child, bool fix = false)
            where T : class, IFormsElement
        {
            InsertChild(container, list, list.Count, child, fix);
        }

        /// <summary>
        /// Makes the child the only element of the list.
        /// </summary>
        public static void SetOnlyChild<T>(IFormsElementContainer container, IList<T> list, T child, bool fix = false)
            where T : class, IFormsElement
        {
            list.Clear();
            InsertChild(container, list, 0, child, fix);
        }

        /// <summary>
        /// Puts the replacements, in order, where the child is in the list.
        /// </summary>
        public static void ReplaceChild<T>(IFormsElementContainer container, IList<T> list, IWidget child, IEnumerable<IWidget> replacements)
            where T : class, IFormsElement
        {
            var index = list.IndexOf((T)child);
            list.RemoveAt(index);
            foreach (var replacement in replacements.Cast<T>().Reverse())
            {
                list.Insert(index, replacement);
                replacement.Container = container;
            }
        }

        /// <summary>
        /// Puts the replacement where the widget is in its container.
        /// </summary>
        public static void ReplaceBy(IWidget widget, IWidget replacement)
        {
            widget.Container.ReplaceChild(widget, new[] { replacement });
        }

        /// <summary>
        /// The page, layout, snippet or other form the element is on; null when it is on none.
        /// </summary>
        public static IFormBase GetForm(IDocumentObject element)
        {
            return element?.GetDocument() as IFormBase;
        }

        private static void Fix(IFormsElement child)
        {
            if (child is FormsElement<IWidgetContainer> widget)
                widget.Fix();
            else
                foreach (var element in child.GetAllStorageObjects<INamedElement>())
                    element.UnsafeSetName(NamedElementUtil.GetUniqueName(element));
        }
    }
}
