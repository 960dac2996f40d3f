/*
 * Extension helpers that walk the chain of containers above a document object.
 * GetSelectableElement climbs from the object to the first one that counts as selectable, and
 * falls back to the last object it reached. The containment queries build a lazy sequence of
 * ancestors, excluding the object itself, that ends at the first null container. GetDescription
 * dispatches to the Description formatter for the requested kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Common
{
    public static class DocumentObjectUtil
    {
        public static IDocumentObject GetSelectableElement(this IDocumentObject obj)
        {
            IDocumentObject candidate = obj;

            while (true)
            {
                if (candidate.IsSelectableElement())
                {
                    return candidate;
                }

                var next = candidate.GetUntypedContainer();

                // The climb stops at the root (a null container) or at an object that reports
                // itself as its own container, which would otherwise loop forever. The last
                // candidate is returned even though it is not selectable.
                if (next == null || next == candidate)
                {
                    return candidate;
                }

                candidate = next;
            }
        }

        public static bool IsSelectableElement(this IDocumentObject obj)
        {
            if (obj.GetType().HasAttribute<SelectableElementAttribute>(true))
            {
                // A type marked with the attribute is selectable unless it implements
                // ISometimesSelectableElement and currently reports IsSelectable as false.
                return !(obj is ISometimesSelectableElement) || ((ISometimesSelectableElement)obj).IsSelectable;
            }

            return false;
        }

        public static T FindContaining<T>(this IDocumentObject obj)
        {
            // Returns the nearest ancestor of type T, or default(T) when no ancestor matches.
            return obj.FindAllContaining<T>().FirstOrDefault();
        }

        public static IEnumerable<T> FindAllContaining<T>(this IDocumentObject obj)
        {
            return obj.GetAllContainers().OfType<T>();
        }

        public static bool IsContainedBy(this IDocumentObject obj, IDocumentObject potentialContainer)
        {
            // The object itself is prepended to its ancestors, so obj.IsContainedBy(obj) is true.
            return ObjectUtil.Singleton(obj).Concat(obj.GetAllContainers()).Contains(potentialContainer);
        }

        static IEnumerable<IDocumentObject> GetAllContainers(this IDocumentObject obj)
        {
            // TakeWhile ends the sequence at the first null container, which is where a Document
            // sits at the top of the chain.
            return obj.GetUntypedContainer()
                      .Repeat(o => o.GetUntypedContainer())
                      .TakeWhile(o => o != null);
        }

        public static string GetDescription(this IDocumentObject obj, DescriptionType descriptionType = DescriptionType.TypeAndName, bool toLower = false)
        {
            switch (descriptionType)
            {
                case DescriptionType.Type:
                    return Description.Type(obj, toLower);
                case DescriptionType.TypeAndName:
                    return Description.TypeAndName(obj, toLower);
                case DescriptionType.Detailed:
                    return Description.Detailed(obj, toLower);
                default:
                    // Any value other than the three handled kinds throws
                    // ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException(nameof(descriptionType), descriptionType, null);
            }
        }
    }
}
