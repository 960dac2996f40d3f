using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Marks a class whose objects are the ones to name when pointing at something inside them
    /// (e.g. the element of a page or mapping rather than a property object within it). Written
    /// from its users: a marker with no members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class FocusObjectAttribute : Attribute
    {
    }

    public static class FocusObjectUtil
    {
        /// <summary>
        /// Walks up from obj (obj included) to the nearest object whose class carries
        /// [FocusObject]. If none is found, it returns obj itself.
        /// </summary>
        public static IDocumentObject GetFocusObject(this IDocumentObject obj)
        {
            for (var item = obj; item != null; item = item.GetUntypedContainer())
            {
                if (item.GetType().HasAttribute<FocusObjectAttribute>(true))
                    return item;
                if (ReferenceEquals(item.GetUntypedContainer(), item))
                    break;
            }
            return obj;
        }
    }
}
