/*
 * Holds one unit's conflict summary together with a conflict type and a display mode, and
 * configures grid columns for it. There are three grids: conflict rows made of headers plus head
 * or mine modification rows, head-only modifications, and mine-only modifications. A mode change
 * yields a new state rather than mutating this one. GetObjectLevelState maps a conflicted
 * modification row to a head or mine object-level state according to the mode.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status.States {
    internal class NewStyleContentsConflictState : IDocumentLevelState
    {
        /// <summary>
        /// Readonly; the mode changes only through SwitchMode, which builds a new instance sharing
        /// the same summary, conflict type and unit.
        /// </summary>
        private readonly ConflictsDisplayMode mode;

        public NewStyleContentsConflictState(
            NewStyleConflictSummary conflictsSummary,
            ConflictType conflictType,
            ConflictsDisplayMode mode,
            IStorageUnit storageUnit
            ) {
            ConflictsSummary = conflictsSummary;
            ConflictType = conflictType;
            Unit = storageUnit;
            this.mode = mode;
        }

        public IStorageUnit Unit { get; }
        public ConflictType ConflictType { get; }
        public NewStyleConflictSummary ConflictsSummary { get; }

        public NewStyleContentsConflictState SwitchMode(ConflictsDisplayMode newMode) => new NewStyleContentsConflictState(ConflictsSummary, ConflictType, newMode, Unit);

        private void InitConflictsGrid(IEtoGridConfig<ConflictGroupRow> config) {
            // Header rows show the web icon, and every other row, including any row type beyond
            // the three listed, shows the icon of the element held in Item.
            config.AddIconColumn(r => {
                return r.RowType switch {
                    ConflictRowType.Header => EtoIcons.Web,
                    ConflictRowType.HeadModification => r.Item.Value.GetElementEtoIcon(),
                    ConflictRowType.MineModification => r.Item.Value.GetElementEtoIcon(),
                    _ => r.Item.Value.GetElementEtoIcon()
                };
            });
            
            // Header rows show their HeaderText; modification rows show the element text from
            // Item.
            config.AddTextColumn("Element", 30, r => {
                return r.RowType switch {
                    ConflictRowType.Header => r.HeaderText,
                    ConflictRowType.HeadModification => r.Item.Value.ElementText,
                    ConflictRowType.MineModification => r.Item.Value.ElementText,
                    _ => r.Item.Value.ElementText
                };
            });
            // Only head modification rows show their real status here; every other row gets the
            // Untouched icon, so a mine row shows Untouched in this column and its actual status
            // in the Mine columns.
            config.AddIconColumn(r => {
                return RevUtil.GetEtoIcon(r.RowType == ConflictRowType.HeadModification ? r.Item.Value.NewStatus : DocumentStatusKind.Untouched);
            });
            // The caption comes from the conflict type, and the text is blank except on head
            // modification rows.
            config.AddTextColumn(ConflictType.GetHeadCaption(), 100, r => {
                return r.RowType == ConflictRowType.HeadModification ? r.Item.Value.NewStatus.GetCaption() : "";
            }).FixedWidth();
            // Mirror of the head status column, filled only on mine modification rows.
            config.AddIconColumn(r => {
                return RevUtil.GetEtoIcon(r.RowType == ConflictRowType.MineModification ? r.Item.Value.NewStatus : DocumentStatusKind.Untouched);
            });
            config.AddTextColumn("Mine", 100, r => {
                return r.RowType ==  ConflictRowType.MineModification? r.Item.Value.NewStatus.GetCaption() : "";
            }).FixedWidth();
        }

       
        /// <summary>
        /// Unlike InitMineGrid this is an instance method, because the status caption depends on
        /// ConflictType; the mine grid uses the fixed caption Mine.
        /// </summary>
        private void InitHeadGrid(IEtoGridConfig<DocumentStatusItem> config) {
            AddCommonColumns(config);
            // The cast assumes every row in this grid is a ModificationRow; any other item type
            // throws here.
            config.AddIconColumn(r => RevUtil.GetEtoIcon(((ModificationRow) r).NewStatus));
            config.AddTextColumn(ConflictType.GetHeadCaption(), 100, r => ((ModificationRow) r).NewStatus.GetCaption()).FixedWidth();
        }

        private static void InitMineGrid(IEtoGridConfig<DocumentStatusItem> config) {
            AddCommonColumns(config);
            config.AddIconColumn(r => RevUtil.GetEtoIcon(((ModificationRow) r).NewStatus));
            config.AddTextColumn("Mine", 100, r => ((ModificationRow) r).NewStatus.GetCaption()).FixedWidth();
        }

        /// <summary>
        /// Icon and element text columns shared by the head and mine grids, placed ahead of their
        /// status columns.
        /// </summary>
        private static void AddCommonColumns(IEtoGridConfig<DocumentStatusItem> config) {
            config.AddIconColumn(r => r.GetElementEtoIcon());
            config.AddTextColumn("Element", 30, r => r.ElementText);
        }
        
        /// <summary>
        /// Returns None when the item has no object status items, when it is not a ModificationRow
        /// with Conflict status, or when neither branch below matches.
        /// </summary>
        public Option<ObjectLevelState> GetObjectLevelState(DocumentStatusItem item) {
            if (!item.ObjectStatusItems.Any()) {
                return Option.None;
            }
          
            if (item is ModificationRow modificationItem && modificationItem.NewStatus == DocumentStatusKind.Conflict) {
                IReadOnlyList<NewStyleConflictGrouping> conflictGroups = ConflictsSummary.ConflictGroups;
                // Head mode always opens the head view; Conflicts mode does so only if some conflict group
                // lists the item among its head diffs, and head is checked first, so an item on
                // both sides opens as head.
                if (mode == ConflictsDisplayMode.Head || mode==ConflictsDisplayMode.Conflicts && conflictGroups.Any(g => g.HeadDiffs.Contains(modificationItem))) {
                    return new HeadModifiedObjectLevelState(modificationItem, ConflictType);
                }
                // Reached only after the head test fails: Mine mode always opens the mine view,
                // while Conflicts mode does so only if some group lists the item among its mine
                // diffs. In Conflicts mode, an item found in neither list falls through to None.
                if (mode == ConflictsDisplayMode.Mine || (mode==ConflictsDisplayMode.Conflicts && conflictGroups.Any(g => g.MineDiffs.Contains(modificationItem)))) {
                    return new MineModifiedObjectLevelState(modificationItem, ConflictType);
                }
            }

            return Option.None;
        }
    }
}
