/*
 * Turns one conflict grouping into flat grid rows: a header row with no item, then one row per
 * head-side modification, then one per mine-side modification. Every row keeps a reference to its
 * grouping and shares the header text.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    class ConflictGroupRow
    {
        private ConflictGroupRow(
            NewStyleConflictGrouping origin,
            ConflictRowType rowType,
            Option<ModificationRow> item,
            string headerText)
        {
            this.Origin = origin;
            this.RowType = rowType;
            this.Item = item;
            this.HeaderText = headerText;
        }

        public NewStyleConflictGrouping Origin { get; }
        public ConflictRowType RowType { get; }

        public Option<ModificationRow> Item { get; }
        public string HeaderText { get; }

        /// <summary>
        /// Expects a zero-based index. The pre-increment makes the caption one-based, so index 0
        /// gives "Conflict # 1". Row order is header, then all HeadDiffs, then all MineDiffs, so an
        /// empty grouping still yields its header row.
        /// </summary>
        public static IEnumerable<ConflictGroupRow> ConvertFromGrouping(NewStyleConflictGrouping grouping, int index)
        {
            var result = new List<ConflictGroupRow>();
            var headerText = $"Conflict # {++index}";

            // The header row gets Option.None because it stands for the whole conflict rather than
            // a single modification.
            result.Add(new ConflictGroupRow(grouping, ConflictRowType.Header, Option.None, headerText));

            result.AddRange(
                grouping.HeadDiffs.Select(x => new ConflictGroupRow(grouping, ConflictRowType.HeadModification, x, headerText)));
            result.AddRange(
                grouping.MineDiffs.Select(x => new ConflictGroupRow(grouping, ConflictRowType.MineModification, x, headerText)));

            return result;
        }
    }
}
