using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// Names of the named elements of a page, layout or snippet (widgets, tab pages, control bar
    /// items, parameters): a name is unique in the element's document.
    /// </summary>
    public static class NamedElementUtil
    {
        /// <summary>
        /// The names of the other named elements of the element's document.
        /// </summary>
        public static ISet<string> GetNamesInDocument(INamedElement element)
        {
            var document = element.GetDocument();
            if (document == null)
                return new HashSet<string>();

            return new HashSet<string>(document.GetAllStorageObjects<INamedElement>()
                .Where(other => other != element)
                .Select(other => other.Name));
        }

        /// <summary>
        /// The element's own name when it is set and free in its document; else the element's name
        /// prefix with the first free number, e.g. "textBox3".
        /// </summary>
        public static string GetUniqueName(this INamedElement element)
        {
            return element.GetUniqueName(element.GetNamePrefix(), GetNamesInDocument(element));
        }

        /// <summary>
        /// Sets the name without checking it or updating what refers to it; used to give an
        /// element its unique name when it is created, pasted or fixed.
        /// </summary>
        public static void UnsafeSetName(this INamedElement element, string name)
        {
            element.Name = name;
        }

        /// <summary>
        /// Checks the new name against the other names of the document and renames the element,
        /// updating what refers to it; false when the name is refused.
        /// </summary>
        public static bool RefactorRename(INamedElement element, ActionMode mode, string newName)
        {
            var oldName = element.Name;

            return DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>().Rename(element.GetProject(), mode, element, NameConfig.Strict, oldName, newName,
                GetNamesInDocument(element), () => element.Name = newName, () => element.Name = oldName);
        }
    }
}
