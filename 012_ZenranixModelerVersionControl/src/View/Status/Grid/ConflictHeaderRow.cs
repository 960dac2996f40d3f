/*
 * Group header row for a conflict in the grid, with a computed caption, a down icon, no object,
 * empty status columns and no status items; it never counts as purely visual.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal class ConflictHeaderRow : ConflictRow
    {
        public override string ElementText { get; }
        public override Image Icon => EtoIcons.Down;
        public override Image HeadStatusIcon => null;
        public override string HeadStatusCaption => "";
        public override Image MineStatusIcon => null;
        public override string MineStatusCaption => "";
        public override Option<IDocumentObject> ObjectOption => Option.None;
        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems =>
            new ObjectStatusItem[] { };
        public override bool IsPurelyVisual => false;

        public ConflictHeaderRow(Conflict conflict, int displayIndex)
            : base(conflict, displayIndex)
        {
            var label = conflict is Conflict.ListOrder
                ? " (list order)"
                : "";
            // For display index 3 this gives "Conflict #3 (list order)" when the conflict is a
            // ListOrder conflict, and "Conflict #3" otherwise.
            ElementText = $"Conflict #{displayIndex}{label}";
        }
    }
}
