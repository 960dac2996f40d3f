/*
 * Turns the low-level differences between a base and a new content tree into one ModificationRow
 * per changed object. The pipeline drops ObjectUseDifference entries and strips redundant list
 * changes using per-object position information. It wraps what is left as StructuredDifference
 * values and lifts them through the lifter. DocumentStatusItemGenerator then emits a row per
 * lifted difference, with property-level ObjectStatusItems gathered recursively through nested
 * subdifferences along a growing property path. LegacyDifferencesRenderer builds rows from a
 * StatusDiffer run instead of this pipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq.Extensions;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.DiffLib;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    [Service]
    internal class DifferencesRendererPipeline : IDifferencesRendererPipeline
    {
        private readonly IRedundantListChangeRemover redundantListChangeRemover;
        private readonly IObjectInformationCollector collector;
        private readonly ISelectableElementLifter lifter;
        private readonly IPropertyPathRenderer propertyPathRenderer;

        public DifferencesRendererPipeline(
            IRedundantListChangeRemover redundantListChangeRemover,
            IObjectInformationCollector collector,
            ISelectableElementLifter lifter,
            IPropertyPathRenderer propertyPathRenderer)
        {
            this.redundantListChangeRemover = redundantListChangeRemover;
            this.collector = collector;
            this.lifter = lifter;
            this.propertyPathRenderer = propertyPathRenderer;
        }

        public IReadOnlyList<ModificationRow> Process(
            MprObject baseContents,
            IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict,
            MprObject newContents,
            IReadOnlyDictionary<Guid, IDocumentObject> newTypedDict,
            IEnumerable<IDifference> differences)
        {
            // Both GUID indexes are rebuilt from the given contents and shared by the collector,
            // the redundancy remover and the item generator, so all three resolve IDs against the
            // same maps.
            var baseDict = baseContents.CreateDictionary();
            var newDict = newContents.CreateDictionary();

            var objectInformation = collector.GetObjectInformation(baseContents, baseDict, newContents, newDict);

            // ObjectUseDifference entries are filtered out before redundancy removal, so they
            // never reach the lifter or produce rows.
            var structuredDifferences =
                redundantListChangeRemover
                    .Remove(
                        objectInformation,
                        baseDict,
                        newDict,
                        differences
                            .Where(d => !(d is ObjectUseDifference)))
                    .Select(StructuredDifference.FromIDifference);

            var selectableDifferences =
                lifter
                    .Lift(
                        objectInformation,
                        structuredDifferences);

            // A fresh generator is made on each call, because it holds the four dictionaries of
            // this particular comparison.
            var docStatusItemGenerator =
                new DocumentStatusItemGenerator(propertyPathRenderer, baseDict, baseTypedDict, newDict, newTypedDict);

            return docStatusItemGenerator.GenerateItems(selectableDifferences);
        }
    }

    /// <summary>
    /// Renders structured differences into rows and property items, looking objects up in the new
    /// dictionaries first and falling back to the base ones.
    /// </summary>
    internal class DocumentStatusItemGenerator
    {
        private readonly IPropertyPathRenderer propertyPathRenderer;
        private readonly IReadOnlyDictionary<Guid, MprObject> baseDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict;
        private readonly IReadOnlyDictionary<Guid, MprObject> newDict;
        private readonly IReadOnlyDictionary<Guid, IDocumentObject> newTypedDict;

        public DocumentStatusItemGenerator(
            IPropertyPathRenderer propertyPathRenderer,
            IReadOnlyDictionary<Guid, MprObject> baseDict,
            IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict,
            IReadOnlyDictionary<Guid, MprObject> newDict,
            IReadOnlyDictionary<Guid, IDocumentObject> newTypedDict)
        {
            this.propertyPathRenderer = propertyPathRenderer;
            this.baseDict = baseDict;
            this.baseTypedDict = baseTypedDict;
            this.newDict = newDict;
            this.newTypedDict = newTypedDict;
        }

        /// <summary>
        /// Yields one row per input difference, in input order. The object shown comes from
        /// newTypedDict for Create and Change, and from baseTypedDict for Delete and Move; the
        /// indexer throws KeyNotFoundException when the ID is missing from that dictionary.
        /// </summary>
        public IReadOnlyList<ModificationRow> GenerateItems(IEnumerable<StructuredDifference> differences)
        {
            var items = new List<ModificationRow>();

            foreach (var diff in differences)
            {
                // subItems is a deferred sequence: for Create and Delete it is built but never
                // passed on, so those rows carry an empty item list. Only SearchTypedObject runs
                // immediately here.
                var subItems =
                    GenerateLowLevelDifferences(diff, Array.Empty<IPropertyPathStep>())
                        .Concat(GenerateItemsForSubdifferences(SearchTypedObject(diff.ID), diff.Subdifferences));

                switch (diff.GetKind())
                {
                    case StructuredDifferenceKind.Create:
                        items.Add(
                            new ModificationRow(
                                newTypedDict[diff.ID],
                                DocumentStatusKind.New,
                                Array.Empty<ObjectStatusItem>()));
                        break;
                    case StructuredDifferenceKind.Delete:
                        items.Add(
                            new ModificationRow(
                                baseTypedDict[diff.ID],
                                DocumentStatusKind.Deleted,
                                Array.Empty<ObjectStatusItem>()));
                        break;
                    case StructuredDifferenceKind.Change:
                        items.Add(
                            new ModificationRow(
                                newTypedDict[diff.ID],
                                DocumentStatusKind.Modified,
                                subItems));
                        break;
                    case StructuredDifferenceKind.Move:
                        items.Add(
                            new ModificationRow(
                                baseTypedDict[diff.ID],
                                DocumentStatusKind.Moved,
                                subItems));
                        break;
                    default:
                        // Reached only for a kind outside the four handled above.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return items;
        }

        /// <summary>
        /// Each top-level subdifference starts a one-step path made of the owning object, the
        /// subdifference's property name and its list index, and is then rendered recursively.
        /// </summary>
        private IEnumerable<ObjectStatusItem> GenerateItemsForSubdifferences(
            IDocumentObject documentObject,
            IEnumerable<Subdifference> subdifferences)
        {
            return subdifferences
                .SelectMany(s =>
                    GenerateItemsForStructuredDifference(
                        s.Difference,
                        new[]
                        {
                            new PropertyPathStep(
                                documentObject,
                                s.PropertyName,
                                s.ListIndex)
                        }));
        }

        /// <summary>
        /// Recursive renderer. For Create and Delete kinds the difference's own property changes
        /// are skipped and only its nested subdifferences contribute. Each nesting level appends
        /// one step with the current object, so a path records every hop. Example: parent A has a
        /// subdifference in property P at index 2 pointing to B, and B changes property Q. The path
        /// passed for B is [A.P[2]], and B's property item renders [A.P[2], B.Q].
        /// </summary>
        private IEnumerable<ObjectStatusItem> GenerateItemsForStructuredDifference(
            StructuredDifference difference,
            IReadOnlyList<IPropertyPathStep> renderPath)
        {
            var items = new List<ObjectStatusItem>();
            // Null when the ID is in neither typed dictionary, because SearchTypedObject then
            // returns the TryGetValue default.
            var documentObject = SearchTypedObject(difference.ID);

            if (difference.GetKind() != StructuredDifferenceKind.Create &&
                difference.GetKind() != StructuredDifferenceKind.Delete)
            {
                items.AddRange(GenerateLowLevelDifferences(difference, renderPath));
            }

            items.AddRange(
                difference
                    .Subdifferences
                    .SelectMany(subdifference =>
                    {
                        var itemsFromThisDifference =
                            GenerateItemsForStructuredDifference(
                                subdifference.Difference,
                                AddStep(
                                    renderPath,
                                    documentObject,
                                    subdifference.PropertyName,
                                    subdifference.ListIndex));

                        return itemsFromThisDifference;
                    }));

            return items;
        }

        private IEnumerable<ObjectStatusItem> GenerateLowLevelDifferences(
            StructuredDifference diff,
            IReadOnlyList<IPropertyPathStep> renderPath)
        {
            // List differences are keyed by (object ID, property name), so several list changes on
            // one property of one object collapse into a single item showing the whole base and
            // new list. Any other difference is keyed by the object itself and is deduplicated
            // only by its own equality.
            var distinctLowLevelDifferences =
                diff.Differences
                    .DistinctBy(lowLevelDiff => {
                        // MergeableListDifferences and any potential derived types should be distinct by property name
                        return (lowLevelDiff as IMergeableListDifference) switch {
                            IMergeableListDifference mergeableListDifference => ((lowLevelDiff.ID, mergeableListDifference.PropertyName)),
                            _ => (object)lowLevelDiff
                        };
                    });

            // Values() keeps only the present options, so differences answered with Option.None in
            // the default case below add no item.
            return distinctLowLevelDifferences
                .Select(lowLevelDiff => GenerateItemForIDifference(lowLevelDiff, renderPath))
                .Values();
        }

        private Option<ObjectStatusItem> GenerateItemForIDifference(
            IDifference diff,
            IEnumerable<IPropertyPathStep> pathSoFar)
        {
            // TryGetValue leaves null when the ID is absent: for a created object the base lookups
            // are null, and for a deleted one the new lookups are.
            baseDict.TryGetValue(diff.ID, out var baseObject);
            newDict.TryGetValue(diff.ID, out var newObject);

            baseTypedDict.TryGetValue(diff.ID, out var baseTypedObject);
            newTypedDict.TryGetValue(diff.ID, out var newTypedObject);

            switch (diff)
            {
                // Needs both newObject and newTypedObject; ThrowIfNull throws if either is
                // missing. The base value falls back to the not-present resource only when the
                // base typed object is absent. IsPurelyVisual is read from the new property alone
                // and holds only for a mergeable, primitive, non-list property.
                case PropertyChangeDifference propertyDifference:
                    {
                        var newProperty = ObjectUtil.ThrowIfNull(newObject).GetProperty(propertyDifference.PropertyName);

                        var renderPath =
                            AddStep(pathSoFar, ObjectUtil.ThrowIfNull(newTypedObject), propertyDifference.PropertyName);

                        return new ObjectStatusItem
                        {
                            PropertyName = propertyPathRenderer.Render(renderPath),

                            // If the typedObject is not present, that means the modification is a "Create", and thus no base value exists
                            // Note that newObject can't be None, because the modification is then a "Delete"
                            BaseValue = baseTypedObject == null
                                ? Resources.PropertyValueNotPresent
                                : PropertyValueRenderer.GetPropertyValue(baseObject!, propertyDifference.PropertyName, baseTypedDict, null),

                            NewValue = PropertyValueRenderer.GetPropertyValue(newObject!, propertyDifference.PropertyName, newTypedDict, baseObject!),
                            
                            IsPurelyVisual =
                                newProperty.IsMergeable &&
                                newProperty.IsPrimitive &&
                                !newProperty.IsList
                        };
                    }

                case IMergeableListDifference listDifference:
                    {
                        // Unlike the property case, there is no fallback when the object is absent
                        // from the base; baseObject is passed to the value renderer as is.
                        var renderPath =
                            AddStep(pathSoFar, ObjectUtil.ThrowIfNull(newTypedObject), listDifference.PropertyName);

                        return new ObjectStatusItem
                        {
                            PropertyName = propertyPathRenderer.Render(renderPath),

                            BaseValue =
                                PropertyValueRenderer.GetPropertyValue(
                                    baseObject!,
                                    listDifference.PropertyName,
                                    baseTypedDict,
                                    null),

                            NewValue =
                                PropertyValueRenderer.GetPropertyValue(
                                    newObject!,
                                    listDifference.PropertyName,
                                    newTypedDict,
                                    baseObject!)
                        };
                    }

                default:
                    // Any other kind of low-level difference yields no status item.
                    return Option.None;
            }
        }

        /// <summary>
        /// Prefers the new version of an object, so changed and moved objects are shown as they are
        /// now; deleted objects are found only in the base. Returns null if the GUID is in neither
        /// dictionary.
        /// </summary>
        private IDocumentObject SearchTypedObject(Guid guid)
        {
            if (newTypedDict.TryGetValue(guid, out var typedObject))
            {
                return typedObject;
            }

            baseTypedDict.TryGetValue(guid, out typedObject);

            return typedObject;
        }

        /// <summary>
        /// Returns a new list each time and never changes pathSoFar, so sibling subdifferences that
        /// share a prefix do not see each other's steps.
        /// </summary>
        private static IReadOnlyList<IPropertyPathStep> AddStep(
            IEnumerable<IPropertyPathStep> pathSoFar,
            IDocumentObject obj,
            string storagePropertyName,
            Option<int> listIndex = default(Option<int>))
        {
            return
                Enumerable.Append(pathSoFar, new PropertyPathStep(obj, storagePropertyName, listIndex))
                    .ToList();
        }
    }

    /// <summary>
    /// Builds rows with StatusDiffer instead of the structured pipeline; only the base unit is
    /// turned into a typed dictionary here, and the new unit and container are given to the differ
    /// directly.
    /// </summary>
    public class LegacyDifferencesRenderer : IDifferencesRenderer
    {
        private readonly MprUnit baseMprUnit;
        private readonly MprUnit newMprUnit;
        private readonly IStorageUnit container;

        public LegacyDifferencesRenderer(MprUnit baseMprUnit, MprUnit newMprUnit, IStorageUnit container)
        {
            this.baseMprUnit = baseMprUnit;
            this.newMprUnit = newMprUnit;
            this.container = container;
        }

        public IReadOnlyList<ModificationRow> GetModificationRows()
        {
            var baseDict = TypedDictionaryUtil.ToTypedDict(baseMprUnit, container);

            // Only the first element of the differ's result tuple is used. The cast throws
            // InvalidCastException if an item's object is not an IDocumentObject.
            var differences =
                new StatusDiffer(baseMprUnit, baseDict, newMprUnit, container)
                    .Run().Item1
                    // The differ's items hold the document objects of the typed dictionaries.
                    .ConvertAll(ldsi =>
                        new ModificationRow((IDocumentObject)ldsi.Object, ldsi.NewStatus, ldsi.ObjectStatusItems));

            return differences;
        }
    }
}
