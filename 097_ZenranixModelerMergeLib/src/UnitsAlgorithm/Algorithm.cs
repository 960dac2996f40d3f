/*
 * Merges three MPR files at unit level and writes the result into the mine file. MergeMprs loads
 * base, head and mine, settles on one data-model format and converts the mine file to it if
 * needed. It then builds the plan with Merger and Postprocessor. Applier opens handles on all
 * three files and runs the plan item by item, reading contents from head and base and writing each
 * change through the mine handle. Conflict items and contents conflicts set a shared flag that
 * decides the returned success value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    [Service]
    internal class Algorithm : IUnitsAlgorithm
    {
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IMprRepository mprRepository;

        public Algorithm(IMergeAlgorithm mergeAlgorithm, IMprRepository mprRepository)
        {
            this.mergeAlgorithm = mergeAlgorithm;
            this.mprRepository = mprRepository;
        }

        /// <summary>
        /// Success is true only when applying the plan raised no conflict. The plan and the chosen
        /// format are returned either way, and the mine file is changed in place even when
        /// conflicts are reported.
        /// </summary>
        public (bool Successful, IEnumerable<MergeItem> MergePlan, DatabaseFormat DatabaseFormat) MergeMprs(string baseFilePath, string headFilePath, string mineFilePath)
        {
            var baseMpr = mprRepository.LoadMpr(baseFilePath);
            var headMpr = mprRepository.LoadMpr(headFilePath);
            var mineMpr = mprRepository.LoadMpr(mineFilePath);

            // The JSON schema format wins if head or mine uses it; otherwise Classic is kept. For
            // example, head on the JSON schema format and mine on Classic gives the JSON schema
            // format, and mine is converted below. Base and head are never converted.
            var retainedDataModelFormat = mineMpr.Metadata.FormatVersion == DatabaseFormat.Zenranix10_23_0_OData_JsonSchema || headMpr.Metadata.FormatVersion == DatabaseFormat.Zenranix10_23_0_OData_JsonSchema
                ? DatabaseFormat.Zenranix10_23_0_OData_JsonSchema
                : DatabaseFormat.Classic;

            if (retainedDataModelFormat != mineMpr.Metadata.FormatVersion)
            {
                mprRepository.ConvertMpr(mineFilePath, retainedDataModelFormat);
                // Reloaded so that mineMpr describes the converted file rather than the one loaded
                // before conversion.
                mineMpr = mprRepository.LoadMpr(mineFilePath);
            }

            // ToList evaluates the plan once, so the Applier and the caller receive the same
            // items.
            var items = Postprocessor.Postprocess(Merger.Merge(baseMpr, headMpr, mineMpr), headMpr, mineMpr).ToList();
            var applier = new Applier(mergeAlgorithm, mprRepository, baseMpr, headMpr, mineMpr, items);
            return (applier.ApplyMerge(), items, retainedDataModelFormat);
        }
    }

    /// <summary>
    /// Holds the state of one plan application. The handle fields are set only while ApplyMerge is
    /// running, so the item methods work only when called from inside it.
    /// </summary>
    internal class Applier
    {
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IMprRepository mprRepository;
        private readonly MprInfo baseMpr;
        private readonly MprInfo headMpr;
        private readonly MprInfo mineMpr;
        private readonly IEnumerable<MergeItem> items;
        /// <summary>
        /// Set by any Conflict item and by any unit whose contents could not be merged cleanly.
        /// </summary>
        private bool hasConflicts = false;
        private IMprHandle baseHandle;
        private IMprHandle headHandle;
        private IMprHandle mineHandle;

        public Applier(IMergeAlgorithm mergeAlgorithm, IMprRepository mprRepository, MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr, IEnumerable<MergeItem> items)
        {
            this.mergeAlgorithm = mergeAlgorithm;
            this.mprRepository = mprRepository;
            this.baseMpr = baseMpr;
            this.headMpr = headMpr;
            this.mineMpr = mineMpr;
            this.items = items;
        }

        public bool ApplyMerge()
        {
            // Handles are opened nested (mine, then head, then base), so all three stay open for
            // the whole loop. Items are applied in plan order.
            mprRepository.DoWithMprHandle(mineMpr.FilePath, mineHandle =>
            {
                this.mineHandle = mineHandle;
                mprRepository.DoWithMprHandle(headMpr.FilePath, headHandle =>
                {
                    this.headHandle = headHandle;
                    mprRepository.DoWithMprHandle(baseMpr.FilePath, baseHandle =>
                    {
                        this.baseHandle = baseHandle;
                        foreach (var item in items)
                        {
                            ApplyMergeItem(item);
                        }
                    });
                });
            });
            return !hasConflicts; // Must be checked after items are merged since merging may add new conflicts
        }

        /// <summary>
        /// Item types not listed here throw. The container-preserving item types that Merger emits
        /// are removed by Postprocessor before the plan reaches this point.
        /// </summary>
        private void ApplyMergeItem(MergeItem item)
        {
            switch (item.Type)
            {
                case MergeItemType.UseHeadContents:
                    UseHeadContents(item.UnitID);
                    break;
                case MergeItemType.UseHeadContainer:
                    UseHeadContainer(item.UnitID);
                    break;
                case MergeItemType.AddFromHead:
                    AddFromHead(item.UnitID);
                    break;
                case MergeItemType.Delete:
                    Delete(item.UnitID);
                    break;
                case MergeItemType.MergeContents:
                    MergeContents(item.UnitID);
                    break;
                case MergeItemType.Conflict:
                    MarkTreeConflicted(item);
                    hasConflicts = true;
                    break;
                default:
                    throw new InvalidOperationException("Unknown merge item type " + item.Type);
            }
        }

        /// <summary>
        /// Head and mine contents must exist, but base may be missing. A unit added in both head
        /// and mine gets only a placeholder entry in the base MprInfo, so the base file holds no
        /// contents for it; the unit is then marked conflicted and mine's contents are kept.
        /// </summary>
        private void MergeContents(Guid unitID)
        {
            var headContents = MprObject.FromBson(GetContents(headHandle, unitID));
            var mineContents = MprObject.FromBson(GetContents(mineHandle, unitID));
            var baseContentsOption = MaybeGetContents(baseHandle, unitID);
            List<ContentsConflictItem> conflicts = new();
            MprObject mergedContents;
            if (!baseContentsOption.HasValue)
            {
                hasConflicts = true;
                mergedContents = mineContents;
                conflicts.Add(new ContentsConflictItem(unitID));
            }
            else
            {
                var baseContents = MprObject.FromBson(baseContentsOption.Value);

                // On any contents conflict nothing is applied, and mine's contents are written
                // back unchanged with a conflict entry.
                var mergeResult = mergeAlgorithm.MergeContents(baseContents, headContents, mineContents);
                if (mergeResult.Conflicts.Any())
                {
                    hasConflicts = true;
                    conflicts.Add(new ContentsConflictItem(Guid.Empty));
                    mergedContents = mineContents;
                }
                else
                {
                    // Without conflicts, the accepted differences are flattened and applied onto
                    // the base object, which then becomes the merged result.
                    var differenceGroups = mergeResult.AcceptedGroups.SelectMany(d => d.Differences).ToList();
                    new DifferenceApplier().Apply(baseContents, differenceGroups);
                    mergedContents = baseContents;
                }
            }
            var bytes = mergedContents.ToBson();
            // The hash is recomputed from the merged bytes because the result may match neither
            // head's nor mine's stored hash.
            var hash = ContentsUtil.GetContentsHash(bytes);
            mineHandle.UpdateUnitContents(unitID, hash, conflicts, bytes);
        }

        /// <summary>
        /// Copies head's bytes together with head's stored hash, with no conflict entries.
        /// </summary>
        private void UseHeadContents(Guid unitID)
        {
            var headUnit = headMpr.Units[unitID];
            var headContents = GetContents(headHandle, unitID);
            mineHandle.UpdateUnitContents(unitID, headUnit.ContentsHash, new List<ContentsConflictItem>(), headContents);
        }

        /// <summary>
        /// Only the container and containment name change; the unit's contents in mine stay as they
        /// are.
        /// </summary>
        private void UseHeadContainer(Guid unitID)
        {
            var headUnit = headMpr.Units[unitID];
            mineHandle.UpdateUnitContainer(unitID, headUnit.ContainerID, headUnit.ContainmentName);
        }

        /// <summary>
        /// Reads head's bytes, throwing if head has none, and inserts them into mine with head's
        /// placement and hash.
        /// </summary>
        private void AddFromHead(Guid unitID)
        {
            var headUnit = headMpr.Units[unitID];
            var headContents = GetContents(headHandle, unitID);
            mineHandle.InsertUnit(unitID, headUnit.ContainerID, headUnit.ContainmentName, headUnit.ContentsHash, headContents);
        }

        private void Delete(Guid unitID)
        {
            mineHandle.DeleteUnit(unitID);
        }

        /// <summary>
        /// Throws InvalidOperationException naming the unit ID when the handle has no contents for
        /// it.
        /// </summary>
        private static byte[] GetContents(IMprHandle mprHandle, Guid unitID)
        {
            var contents = MaybeGetContents(mprHandle, unitID);
            if (!contents.HasValue)
            {
                throw new InvalidOperationException("Missing unit in mpr for ID = " + unitID);
            }
            return contents.Value;
        }

        private static Option<byte[]> MaybeGetContents(IMprHandle mprHandle, Guid unitID)
        {
            return mprHandle.GetContents(unitID);
        }

        /// <summary>
        /// Records the item's tree-conflict kind on mine's unit; the caller sets the hasConflicts
        /// flag.
        /// </summary>
        private void MarkTreeConflicted(MergeItem item)
        {
            mineHandle.UpdateUnitTreeConflict(item.UnitID, item.Conflict);
        }
    }
}
