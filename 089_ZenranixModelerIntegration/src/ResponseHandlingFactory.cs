/*
 * Turns a JSON sample string into two response-handling variants for a REST operation. Content
 * that does not parse gives two NoResponseHandling values. Otherwise the names are normalised,
 * elements carrying error messages are pruned and recorded as skipped, and implicit mappings are
 * generated twice: once from the pruned tree as it is, and once after SimplifyStructure dissolves
 * wrappers, flattens attribute-only objects and deduplicates attribute names. The flattening and
 * deduplication steps share a dictionary of prefixes, keyed by element reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static MoreLinq.Extensions.PartitionExtension;

using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

public static class ResponseHandlingFactory
{
    /// <summary>
    /// The first item maps the pruned structure unchanged, and the second maps the simplified
    /// structure.
    /// </summary>
    public static (RestOperationResponseHandling BestEffortHandling, RestOperationResponseHandling StoreAndRunHandling) From(string jsonContent)
    {
        if (!JsonElementFactory.TryReadJsonString(jsonContent, out JsonElement jsonElement))
        {
            // Unparseable input yields two handlings with no skipped elements.
            return CreateNoResponseHandling();
        }

        return ToResponseHandling(UpdateNaming(jsonElement));
    }

    private static (NoResponseHandling, NoResponseHandling) CreateNoResponseHandling() =>
        (new NoResponseHandling(null), new NoResponseHandling(null));

    private static JsonElement UpdateNaming(JsonElement rootElement)
    {
        // The root is always exposed as "Root", whatever name the JSON gives it.
        rootElement.ExposedName = "Root";

        foreach (var child in rootElement.FlattenRecursively(element => element.Children.OfType<JsonElement>()))
        {
            // A child of an array takes the singular form of the array's name, so an item under
            // "orders" is renamed from "orders"; other elements keep their names.
            child.ExposedName =
                    child.Container is JsonElement { IsArray: true } parent
                        ? Zenranix.Modeler.Utility.StringUtil.Singularize(parent.ExposedName)
                        : child.ExposedName;
        }

        return rootElement;
    }

    private static (RestOperationResponseHandling BestEffortHandling, RestOperationResponseHandling StoreAndRunHandling) ToResponseHandling(JsonElement jsonElement)
    {
        var rootElement = ToTreeElement(jsonElement);
        List<MappingElementGenerator.TreeElement> removedElements = [];
        // An erroneous root comes back as null, and both results then become no-handling values
        // that list the root as skipped.
        if (RemoveElementsWithErrors(rootElement, removedElements) is not { } goodElement)
        {
            var (bestEffortHandling, storeAndRunHandling) = CreateNoResponseHandling();
            bestEffortHandling.SkippedElements.AddRange(removedElements.Select(elem => elem.Element));
            storeAndRunHandling.SkippedElements.AddRange(removedElements.Select(elem => elem.Element));
            return (bestEffortHandling, storeAndRunHandling);
        }

        // Tuple items are evaluated left to right, so the first mapping is generated before
        // SimplifyStructure renames ExposedName on element objects that both trees share.
        return (ToImplicitMapping(goodElement, removedElements.Select(elem => elem.Element)),
                ToImplicitMapping(SimplifyStructure(goodElement), removedElements.Select(elem => elem.Element)));
    }

    private static ImplicitMappingResponseHandling ToImplicitMapping(MappingElementGenerator.TreeElement structure, IEnumerable<IElement> skippedElements)
    {
        // Each variant gets its own handling object, which the generator fills with mapping
        // elements.
        ImplicitMappingResponseHandling responseHandling = new(null);
        responseHandling.SkippedElements.AddRange(skippedElements);
        MappingElementGenerator generator = new(responseHandling);
        generator.CreateMappingElements(structure);
        return responseHandling;
    }

    private static MappingElementGenerator.TreeElement ToTreeElement(JsonElement jsonElement)
    {
        // Elements map to themselves, only JsonElement children are followed, and every element is
        // included.
        return MappingElementGenerator.TreeElement.ToTreeElement(
            jsonElement,
            elem => elem,
            elem => elem.Children.OfType<JsonElement>(),
            _ => true);
    }

    private static MappingElementGenerator.TreeElement? RemoveElementsWithErrors(MappingElementGenerator.TreeElement rootElem, List<MappingElementGenerator.TreeElement> removedElements)
    {
        if (HasError(rootElem))
        {
            removedElements.Add(rootElem);
            return null;
        }

        // Each node's erroneous children are removed before the node's children are queued, so
        // descendants of a removed child are never visited or recorded; only the child itself
        // lands in removedElements.
        ApplyBreadthFirstUpdate(rootElem, treeElem => RemoveChildrenWithErrors(treeElem, removedElements));

        return rootElem;
    }

    private static void RemoveChildrenWithErrors(MappingElementGenerator.TreeElement treeElem, List<MappingElementGenerator.TreeElement> removedElems)
    {
        var (erroneous, good) = treeElem.Children.Partition(HasError);
        // Both partitions are materialised before Children is cleared, because Partition reads
        // Children lazily, and clearing first would leave both partitions empty.
        IReadOnlyList<MappingElementGenerator.TreeElement> erroneousChildren = erroneous.ToList();
        IReadOnlyList<MappingElementGenerator.TreeElement> goodChildren = good.ToList();

        removedElems.AddRange(erroneousChildren);

        treeElem.Children.Clear();
        treeElem.Children.AddRange(goodChildren);
    }

    private static MappingElementGenerator.TreeElement SimplifyStructure(MappingElementGenerator.TreeElement rootElement)
    {
        // Reference comparison keeps distinct elements separate even when they compare equal by
        // value.
        Dictionary<IElement, IEnumerable<string>> dissolvedPrefixes = new(ReferenceEqualityComparer.Instance);
        // Runs innermost first: root wrappers, then flattening (which records prefixes), then
        // array wrappers, and last deduplication, which needs the prefixes recorded earlier.
        return
            ApplyDepthFirstReplace(
                ApplyDepthFirstReplace(
                    ApplyDepthFirstReplace(
                        DissolveRootWrappers(rootElement),
                        elem => FlattenInnerAttributes(elem, dissolvedPrefixes)),
                    DissolveArrayWrappers),
                elem => DeduplicateAttributeNames(elem, dissolvedPrefixes));
    }

    private static MappingElementGenerator.TreeElement DissolveArrayWrappers(MappingElementGenerator.TreeElement treeElement)
    {
        // Only an array node with exactly one IsMany child is replaced by that child, so the
        // array's own node drops out of the tree.
        if (treeElement.Element is not JsonElement { IsArray: true } arrayWrapper || treeElement.Children.Count != 1 ||
            treeElement.Children.First().Element is not JsonElement { IsMany: true })
        {
            return treeElement;
        }

        return treeElement.Children.First();
    }

    private static MappingElementGenerator.TreeElement DissolveRootWrappers(MappingElementGenerator.TreeElement rootElem)
    {
        var treeElem = rootElem;
        // For {"data":{"result":{"a":1,"b":2}}}, the walk goes from root to data to result, stops
        // because result has two children, and the root element keeps result's children.
        while (IsWrapper(treeElem))
        {
            treeElem = treeElem.Children.First(c => c.Element.IsObjectType);
        }

        // The root keeps its own element and changes only its children.
        return rootElem with { Children = treeElem.Children };

        static bool IsWrapper(MappingElementGenerator.TreeElement elem) =>
            elem.Element.IsObjectType && elem.Children.Count() == 1 && elem.Children.First().Element.IsObjectType;
    }

    /// <summary>
    /// If the child of an element is an object type that itself has no object types, then
    /// dissolve the element into the element on a higher level. For example:
    ///
    /// {                               {
    ///     "multiple": [                  "attr1": "a",
    ///         {                          "attr2": 12
    ///             "some_object": {
    ///                 "attr1": "a",
    ///                 "attr2": 12
    ///             }
    ///         }
    ///     ]
    /// }
    /// </summary>
    private static MappingElementGenerator.TreeElement FlattenInnerAttributes(
        MappingElementGenerator.TreeElement treeElem, IDictionary<IElement, IEnumerable<string>> prefixes)
    {
        // Because the depth-first replace works bottom-up, nested attribute-only objects collapse
        // one level at a time: for {"a":{"b":{"x":1}}}, x first gets prefix [b] and then [a, b].
        if (treeElem.Element is not JsonElement { IsObjectType: true })
        {
            return treeElem;
        }

        List<MappingElementGenerator.TreeElement> newChildren = new();
        foreach (var child in treeElem.Children)
        {
            // An object child with no children also passes All, so it is dropped without adding
            // anything.
            if (child.Element is JsonElement { IsObjectType: true } && child.Children.All(HasAttribute))
            {
                // This child is an object type that has only attributes as children.
                foreach (var attributeChild in child.Children)
                {
                    AddDissolvedObjectPrefix(child, attributeChild, prefixes);
                    newChildren.Add(attributeChild);
                }
            }
            else
            {
                newChildren.Add(child);
            }
        }

        return treeElem with { Children = newChildren };
    }

    private static void AddDissolvedObjectPrefix(
        MappingElementGenerator.TreeElement dissolved, MappingElementGenerator.TreeElement child, IDictionary<IElement, IEnumerable<string>> dissolvedPrefixes)
    {
        if (!HasAttribute(child))
        {
            return;
        }

        var dissolvedName = dissolved.Element.ExposedName;
        // Prepend puts the outer object's name ahead of the prefixes recorded at deeper levels.
        var parentPrefixes = dissolvedPrefixes.TryGetValue(child.Element, out var value)
            ? value.Prepend(dissolvedName)
            : [dissolvedName];

        dissolvedPrefixes[child.Element] = parentPrefixes;
    }

    private static MappingElementGenerator.TreeElement DeduplicateAttributeNames(
        MappingElementGenerator.TreeElement treeElem, IDictionary<IElement, IEnumerable<string>> dissolvedPrefixes)
    {
        // Prefixing runs first; suffixing then handles names that still clash, including those
        // that have no recorded prefix.
        PrefixDuplicateNames(treeElem, dissolvedPrefixes);
        SuffixDuplicateNames(treeElem);

        return treeElem;
    }

    private static void PrefixDuplicateNames(MappingElementGenerator.TreeElement treeElem,
                                             IDictionary<IElement, IEnumerable<string>> dissolvedPrefixes)
    {
        var duplicateGroups = FindDuplicateAttributeNames(treeElem);
        // Every member of a duplicate group that has a recorded prefix is renamed, the first one
        // included, for example "a_b_x".
        foreach (var duplicate in duplicateGroups.SelectMany(group => group))
        {
            if (dissolvedPrefixes.TryGetValue(duplicate.Element, out var prefix))
            {
                var attributeName = duplicate.Element.ExposedName;
                var mappingName = string.Join("_", prefix.Concat([attributeName]));
                duplicate.Element.ExposedName = mappingName;
            }
        }
    }

    private static void SuffixDuplicateNames(MappingElementGenerator.TreeElement treeElem)
    {
        /*
         * Later entries are assumed to be invalid and therefore filtered out, so we need to create mapping names that do not
         * overlap with the ones we already have.
         */
        var allUsedNames = treeElem.Children.Where(HasAttribute).Select(c => c.Element.ExposedName).ToSet();

        var duplicateGroups = FindDuplicateAttributeNames(treeElem);
        // The first entry of each group keeps its name, and later entries get unique variants.
        foreach (var duplicate in duplicateGroups.SelectMany(group => group.Skip(1)))
        {
            duplicate.Element.ExposedName = NameUtil.GetValidUniqueName(duplicate.Element.ExposedName, allUsedNames);
        }
    }

    private static IEnumerable<IGrouping<string, MappingElementGenerator.TreeElement>> FindDuplicateAttributeNames(MappingElementGenerator.TreeElement treeElem)
    {
        // Only value and array attributes are compared, and case is ignored, so "Id" and "id"
        // count as duplicates.
        return treeElem.Children.Where(HasAttribute)
                       .GroupBy(c => c.Element.ExposedName, StringComparer.OrdinalIgnoreCase)
                       .Where(group => group.Count() > 1);
    }

    private static MappingElementGenerator.TreeElement ApplyDepthFirstReplace(MappingElementGenerator.TreeElement start, Func<MappingElementGenerator.TreeElement, MappingElementGenerator.TreeElement> replace
    )
    {
        var mappedChildren = start.Children.Select(child => ApplyDepthFirstReplace(child, replace));
        // Children are rebuilt before replace runs on the parent, and new tree records are
        // created, while the Element objects stay shared with the input tree.
        return replace(start with { Children = mappedChildren.ToList() });
    }

    private static void ApplyBreadthFirstUpdate(MappingElementGenerator.TreeElement start, Action<MappingElementGenerator.TreeElement> update)
    {
        // The FIFO queue visits the tree level by level.
        Queue<MappingElementGenerator.TreeElement> queue = new();
        queue.Enqueue(start);
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            update(current);
            foreach (var child in current.Children)
            {
                queue.Enqueue(child);
            }
        }
    }

    private static bool HasAttribute(MappingElementGenerator.TreeElement elem) => elem.Element.ElementType is ElementType.Value or ElementType.Array;

    /// <summary>
    /// A null or empty message means the element has no error.
    /// </summary>
    private static bool HasError(MappingElementGenerator.TreeElement treeElem) => !string.IsNullOrEmpty(treeElem.Element.ErrorMessage);

    /// <summary>
    /// Equality by reference (net48 has no public ReferenceEqualityComparer).
    /// </summary>
    private sealed class ReferenceEqualityComparer : IEqualityComparer<IElement>
    {
        public static readonly ReferenceEqualityComparer Instance = new();

        public bool Equals(IElement x, IElement y) => ReferenceEquals(x, y);

        /// <summary>
        /// RuntimeHelpers.GetHashCode ignores overridden hashing, which matches the ReferenceEquals
        /// used in Equals.
        /// </summary>
        public int GetHashCode(IElement obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
    }
}
