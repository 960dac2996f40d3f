/*
 * Builds a conflict summary for one unit that has base, head and mine versions. It runs a
 * three-way merge on the unit contents. Differences the merge accepted are split by side and
 * rendered into head and mine modification rows. Each conflict becomes a numbered header row
 * followed by detail rows, with content conflicts first and list-order conflicts after them. The
 * pipeline renders the content differences, and the per-version dictionaries are built once and
 * shared by every conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Diffing;
using Zenranix.Modeler.VersionControl.View.Status.Grid;
using MoreLinq;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    internal class ConflictsSummarizer : IConflictsSummarizer
    {
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;
        private readonly IDifferencesRendererPipeline pipeline;

        public ConflictsSummarizer(
            IMergeAlgorithm mergeAlgorithm,
            IConflictedUnitsRetriever conflictedUnitsRetriever,
            IDifferencesRendererPipeline pipeline)
        {
            this.mergeAlgorithm = mergeAlgorithm;
            this.conflictedUnitsRetriever = conflictedUnitsRetriever;
            this.pipeline = pipeline;
        }

        public Option<ConflictsSummary> GetConflictsSummary(ConflictStatusItem item)
        {
            Validate.ArgumentNotNull(item, nameof(item));

            var unitsOption = conflictedUnitsRetriever.Retrieve(item.UnitID);

            // No summary is produced when the retriever returns no set of three versions for the
            // unit.
            if (!unitsOption.HasValue)
            {
                return Option.None;
            }

            var (baseUnit, headUnit, mineUnit) = unitsOption.Value;

            // The merge result supplies both the groups it accepted and the conflicts it could not
            // resolve. Both are read below.
            var mergeResult = mergeAlgorithm.MergeContents(baseUnit.Contents, headUnit.Contents, mineUnit.Contents);

            // Only sourced groups are kept. The Partition call puts every group whose source is
            // Head on the head side and all other sourced groups on the mine side.
            var (headGroups, mineGroups) = mergeResult.AcceptedGroups.OfType<DifferenceGroup.Sourced>().Partition(g => g.Source == DifferenceSource.Head);

            var storage = item.Unit.StorageContainer;

            // The untyped dictionaries are only used for list-order conflicts. The typed ones feed
            // the renderer pipeline and value rendering for every kind of row.
            var baseDict = baseUnit.Contents.CreateDictionary();
            var baseTypedDict = TypedDictionaryUtil.ToTypedDict(baseUnit, storage);
            var headDict = headUnit.Contents.CreateDictionary();
            var headTypedDict = TypedDictionaryUtil.ToTypedDict(headUnit, storage);
            var mineDict = mineUnit.Contents.CreateDictionary();
            var mineTypedDict = TypedDictionaryUtil.ToTypedDict(mineUnit, storage);
            var headModificationRows = pipeline.Process(
                baseUnit.Contents, 
                baseTypedDict, 
                headUnit.Contents, 
                headTypedDict,
                headGroups.SelectMany(d => d.Differences));
            var mineModificationRows = pipeline.Process(
                baseUnit.Contents, 
                baseTypedDict, 
                mineUnit.Contents, 
                mineTypedDict, 
                mineGroups.SelectMany(d => d.Differences));
            // One counter numbers all conflicts. The lambdas below are lazy, so indices are
            // assigned when the ToList call enumerates the concatenation. Two content conflicts
            // and one list-order conflict therefore get 1, 2 and 3, in that order.
            var displayIndex = 1;

            var documentConflicts = mergeResult.Conflicts.OfType<Conflict.Applicable>()
                .SelectMany(conflict => ConvertApplicableConflict(conflict, baseUnit, baseTypedDict, headUnit, headTypedDict, mineUnit, mineTypedDict, displayIndex++));

            // DistinctBy keeps only the first list-order conflict for each object ID and property
            // name. Two conflicts on the same list of the same object yield one header and one
            // detail row.
            var orderConflicts = mergeResult.Conflicts.OfType<Conflict.ListOrder>()
                .DistinctBy(loc => new { loc.ID, loc.PropertyName })
                .SelectMany(orderConflict => ConvertListOrderConflict(baseDict,baseTypedDict, headDict, headTypedDict, mineDict, mineTypedDict, orderConflict, displayIndex++));

            return new ConflictsSummary(documentConflicts.Concat(orderConflicts).ToList(),
                headModificationRows,
                mineModificationRows);
        }

        /// <summary>
        /// Renders each side's differences for this conflict, then emits the header row followed by
        /// one detail row per object, joined by object ID. An object changed on one side only shows
        /// Nochange for the other side.
        /// </summary>
        private IEnumerable<ConflictRow> ConvertApplicableConflict(
            Conflict.Applicable conflict,
            MprUnit baseUnit,
            IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict,
            MprUnit headUnit,
            IReadOnlyDictionary<Guid, IDocumentObject> headTypedDict,
            MprUnit mineUnit,
            IReadOnlyDictionary<Guid, IDocumentObject> mineTypedDict,
            int displayIndex)
        {
            // The result selector flattens each side's groups into a single sequence of
            // differences, so the pipeline sees head and mine changes separately.
            var (headDiffs, mineDiffs) = conflict.DifferenceGroups.Partition(group => group.Source == DifferenceSource.Head, (head, mine) => (head: head.SelectMany(x => x.Differences), mine: mine.SelectMany(x => x.Differences)));

            var headConflictModifications = pipeline.Process(baseUnit.Contents, baseTypedDict, headUnit.Contents, headTypedDict, headDiffs);
            var mineConflictModifications = pipeline.Process(baseUnit.Contents, baseTypedDict, mineUnit.Contents, mineTypedDict, mineDiffs);
            return new[] { (ConflictRow) new ConflictHeaderRow(conflict, displayIndex) }.Concat(
                    headConflictModifications.FullJoin(
                        mineConflictModifications,
                        i => i.Object.ID,
                        headItem => new ConflictDetailRow(
                            conflict,
                            displayIndex,
                            headItem.Object,
                            headItem.NewStatus,
                            DocumentStatusKind.Nochange,
                            headItem.ObjectStatusItems),
                        mineItem => new ConflictDetailRow(
                            conflict,
                            displayIndex,
                            mineItem.Object,
                            DocumentStatusKind.Nochange,
                            mineItem.NewStatus,
                            mineItem.ObjectStatusItems),
                        (headItem, mineItem) => headItem.NewStatus != DocumentStatusKind.Modified || mineItem.NewStatus != DocumentStatusKind.Modified ?
                            new ConflictDetailRow(
                                conflict,
                                displayIndex,
                                mineItem.Object,
                                headItem.NewStatus,
                                mineItem.NewStatus,
                                headItem.ObjectStatusItems.Concat(mineItem.ObjectStatusItems))
                            : new ConflictDetailRow(
                                conflict,
                                displayIndex,
                                mineItem.Object,
                                headItem.NewStatus,
                                mineItem.NewStatus,
                                headItem.ObjectStatusItems.FullJoin(
                                    mineItem.ObjectStatusItems,
                                    i => i.PropertyName,
                                    hi => new ObjectStatusItem
                                    {
                                        PropertyName = hi.PropertyName,
                                        BaseValue = hi.BaseValue,
                                        HeadValue = hi.NewValue,
                                        MineValue = "",
                                        IsPurelyVisual = hi.IsPurelyVisual
                                    },
                                    mi => new ObjectStatusItem
                                    {
                                        PropertyName = mi.PropertyName,
                                        BaseValue = mi.BaseValue,
                                        HeadValue = "",
                                        MineValue = mi.NewValue,
                                        IsPurelyVisual = mi.IsPurelyVisual
                                    },
                                    (hi, mi) => new ObjectStatusItem
                                     {
                                         PropertyName = hi.PropertyName,
                                         BaseValue = hi.BaseValue,
                                         HeadValue = hi.NewValue,
                                         MineValue = mi.NewValue,
                                         IsPurelyVisual = hi.IsPurelyVisual
                                     }))));
        }

        /// <summary>
        /// Emits a header row and a single detail row for a list-order conflict. Both sides are
        /// always marked Modified, and the one property item shows the list as rendered in each
        /// version. The dictionary indexers require the object to exist in all three versions.
        /// </summary>
        private static IEnumerable<ConflictRow> ConvertListOrderConflict(
            IReadOnlyDictionary<Guid, MprObject> baseDict,
            IReadOnlyDictionary<Guid, IDocumentObject> baseTypedDict,
            IReadOnlyDictionary<Guid, MprObject> headDict,
            IReadOnlyDictionary<Guid, IDocumentObject> headTypedDict,
            IReadOnlyDictionary<Guid, MprObject> mineDict,
            IReadOnlyDictionary<Guid, IDocumentObject> mineTypedDict,
            Conflict.ListOrder orderConflict,
            int displayIndex)
        {
            var baseObject = baseDict[orderConflict.ID];
            var headObject = headDict[orderConflict.ID];
            var mineObject = mineDict[orderConflict.ID];

            // Property metadata is read from the base object and only decides the purely-visual
            // flag. That flag is true only for a mergeable primitive property that is not a list.
            var property = baseObject.GetProperty(orderConflict.PropertyName);

            // Because this is an iterator, the lookups above run only when the caller first
            // enumerates it, which happens during the ToList in GetConflictsSummary.
            yield return new ConflictHeaderRow(orderConflict, displayIndex);
            yield return new ConflictDetailRow(
                orderConflict,
                displayIndex,
                baseTypedDict[orderConflict.ID],
                DocumentStatusKind.Modified,
                DocumentStatusKind.Modified,
                new[]
                {
                    new ObjectStatusItem
                    {
                        PropertyName = orderConflict.PropertyName,
                        BaseValue = PropertyValueRenderer.GetPropertyValue(baseObject, orderConflict.PropertyName, baseTypedDict, null),
                        HeadValue = PropertyValueRenderer.GetPropertyValue(headObject, orderConflict.PropertyName, headTypedDict, baseObject),
                        MineValue = PropertyValueRenderer.GetPropertyValue(mineObject, orderConflict.PropertyName, mineTypedDict, baseObject),
                        IsPurelyVisual = property.IsMergeable && property.IsPrimitive && !property.IsList
                    }
                });
        }
    }
}
