/*
 * Document-level state for a conflicted unit. It builds a grid whose rows are the summary's
 * conflict rows followed by the accepted head and mine changes, and it maps a row to the
 * object-level state that shows its property values. CreateGrid passes InitGrid as the column
 * setup. The two subclasses shown differ only in whether they supply the optional resolved
 * predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.View.Status.Grid;

namespace Zenranix.Modeler.VersionControl.Status.States
{
    internal abstract partial class ConflictState : IDocumentLevelState
    {
        /// <summary>
        /// When this is None, resolution tracking is off and every row's resolved icon stays empty.
        /// </summary>
        private readonly Option<Func<Guid, Conflict, bool>> conflictResolvedPredicate;

        protected ConflictState(
            ConflictsSummary conflictsSummary, 
            IStorageUnit storageUnit, 
            Option<Func<Guid, Conflict, bool>> conflictResolvedPredicate)
        {
            this.conflictResolvedPredicate = conflictResolvedPredicate;
            ConflictsSummary = conflictsSummary;
            Unit = storageUnit;
        }

        public ConflictsSummary ConflictsSummary { get; }

        public IStorageUnit Unit { get; }

        private void AddResolvedColumn(IEtoGridConfig<ConflictsGridRow> config)
        {
            // Fold takes the predicate branch only when a predicate was given. Even then only
            // ConflictRow rows are tested, against this unit's ID, so header and accepted-change
            // rows never get a check.
            config.AddIconColumn(row => GetResolveIcon(conflictResolvedPredicate.Fold(predicate => row is ConflictRow conflictRow && predicate(Unit.ID, conflictRow.Conflict), () => false)));
        }

        // A resolved conflict shows a check mark; the other rows show no icon.
        private static Image GetResolveIcon(bool resolved) => resolved ? Theming.EtoIcons.Check : null;

        // The columns of the rows (icon, element, head and mine status), then the resolved column.
        private void InitGrid(IEtoGridConfig<ConflictsGridRow> config)
        {
            config.AddIconColumn(row => row.Icon);
            config.AddTextColumn("Element", 30, row => row.ElementText);
            config.AddIconColumn(row => row.HeadStatusIcon);
            config.AddTextColumn(View.Properties.Resources.DiffSource_Head, 100, row => row.HeadStatusCaption).FixedWidth();
            config.AddIconColumn(row => row.MineStatusIcon);
            config.AddTextColumn(View.Properties.Resources.DiffSource_Mine, 100, row => row.MineStatusCaption).FixedWidth();
            AddResolvedColumn(config);
        }

        public Option<IDocumentStatusGrid> CreateGrid(Func<DocumentStatusItem, bool> filter = null)
        {
            // Conflict rows come first and the accepted-change block follows them.
            var grid = new DocumentStatusGrid<ConflictsGridRow>(
                ConflictsSummary.ConflictRows.Concat(GetAcceptedChanges()).ToList(),
                Unit,
                InitGrid);
            grid.SetFilter(filter);
            return Option.Some<IDocumentStatusGrid>(grid);
        }

        private IEnumerable<ConflictsGridRow> GetAcceptedChanges()
        {
            // When both lists are empty, no header row is added, so the grid has no
            // accepted-change section at all.
            if (!ConflictsSummary.AcceptedHead.Any() && !ConflictsSummary.AcceptedMine.Any())
            {
                return new ConflictsGridRow[0];
            }
            var mergedHeadChanges = ConflictsSummary.AcceptedHead.Select(m => new AcceptedHeadChangeRow(m.Object, m.NewStatus, m.ObjectStatusItems)).ToList();
            var mergedMineChanges = ConflictsSummary.AcceptedMine.Select(m => new AcceptedMineChangeRow(m.Object, m.NewStatus, m.ObjectStatusItems)).ToList();
            // The header's flag is true only when every accepted change is purely visual. All is
            // true on an empty list, so two visual head changes and no mine changes give true,
            // while one non-visual mine change makes it false.
            return
                ObjectUtil.Singleton(
                        new AcceptedChangeHeaderRow(mergedMineChanges.All(c => c.IsPurelyVisual) && mergedHeadChanges.All(c => c.IsPurelyVisual)))
                    .Concat(mergedHeadChanges.Cast<ConflictsGridRow>())
                    .Concat(mergedMineChanges.Cast<ConflictsGridRow>());
        }

        public Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item)
        {
            // A row without object-level items has nothing to show, so this check wins over the
            // row type.
            if (!item.ObjectStatusItems.Any())
            {
                return Option.None;
            }
            
            // Accepted rows are matched by type before conflict rows, and each side maps to the
            // state that shows only its values.
            if (item is AcceptedMineChangeRow)
            {
                return new MineModifiedObjectLevelState(item);
            }

            if (item is AcceptedHeadChangeRow)
            {
                return new HeadModifiedObjectLevelState(item);
            }

            var conflictDetailRow = item as ConflictDetailRow;
            if (conflictDetailRow != null)
            {
                // If both sides are Modified, the state shows Mine and Head columns; if one side
                // is Modified, it shows that side only. Any other pair of statuses, and any other
                // row type, falls through to None.
                if (conflictDetailRow.HeadStatus == DocumentStatusKind.Modified && conflictDetailRow.MineStatus == DocumentStatusKind.Modified)
                {
                    return new BothModifiedObjectLevelState(item);
                }

                if (conflictDetailRow.HeadStatus == DocumentStatusKind.Modified)
                {
                    return new HeadModifiedObjectLevelState(item);
                }

                if (conflictDetailRow.MineStatus == DocumentStatusKind.Modified)
                {
                    return new MineModifiedObjectLevelState(item);
                }
            }
            return Option.None;
        }
    }
}
