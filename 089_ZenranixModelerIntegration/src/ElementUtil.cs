/*
 * Tree-walking helpers over IElement. They provide a path lookup that descends through
 * CachedChildren, two upward searches for the nearest repeating object ancestor, and a recursive
 * check for nillable-and-optional elements.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public static class ElementUtil
    {
        public static IElement FindElement(this IElement element, IElementPath path)
        {
            if (element.Path == null || path == null)
                return null;

            if (element.Path.Equals(path))
                return element;

            // Prunes the search so a subtree is entered only when this element's path is a prefix
            // of the target. The first match found depth-first is returned.
            if (!path.StartsWith(element.Path))
                return null;
            if (element.CachedChildren == null)
                return null;

            foreach (var elementChild in element.CachedChildren)
            {
                var c = elementChild.FindElement(path);
                if (c != null)
                    return c;
            }

            return null;
        }

        public static IElement GetMultipleAncestorElement(this IElement element, string parentElementName)
        {
            IElement parent = element.ParentElement;
            // Climbs through object-type ancestors only. It stops at a non-object parent, at the
            // root, or at an ancestor with the given local name, and returns the first ancestor
            // passed on the way that IsMany. The named ancestor itself is never returned.
            while (parent != null && parent.IsObjectType && parent.LocalName != parentElementName)
            {
                if (parent.IsMany)
                    return parent;

                parent = parent.ParentElement;
            }
            return null;
        }

        public static IElement GetMultipleAncestorElement(this IElement element, IElement parentElement = null)
        {
            IElement parent = element.ParentElement;
            // The same climb, bounded by reference to parentElement instead of by name. With the
            // default null it runs until a non-object parent or the root.
            while (parent != null && parent.IsObjectType && parent != parentElement)
            {
                if (parent.IsMany)
                    return parent;

                parent = parent.ParentElement;
            }
            return null;
        }

        public static bool HasNillableAndOptional(this IElement element)
        {
            // True when this element, or any descendant reached through CachedChildren, is both
            // nillable and has MinOccurs 0.
            if (element.Nillable && element.IsOptional)
                return true;

            foreach (var child in element.CachedChildren)
                if (child.HasNillableAndOptional())
                    return true;

            return false;
        }
    }
}
