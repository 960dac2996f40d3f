/*
 * Grid row for one object inside a conflict. It carries the conflict and its display index through
 * ConflictRow, plus the object, its head and mine statuses and its status items. The display
 * members work like those of the accepted-change rows: description, element icon, and status icons
 * and captions.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.VersionControl.Status;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal class ConflictDetailRow : ConflictRow
    {
        private IDocumentObject Object { get; }
        public DocumentStatusKind HeadStatus { get; }
        public DocumentStatusKind MineStatus { get; }
        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

        public override string ElementText => Object.GetDescription();
        public override Image Icon => GetElementIcon(Object);
        public override Image HeadStatusIcon => RevUtil.GetEtoIcon(HeadStatus);
        public override string HeadStatusCaption => EnumUtil.GetCaption(HeadStatus);
        public override Image MineStatusIcon => RevUtil.GetEtoIcon(MineStatus);
        public override string MineStatusCaption => EnumUtil.GetCaption(MineStatus);
        public override Option<IDocumentObject> ObjectOption => Option.Some(Object);
        /// <summary>
        /// Purely visual only if the row has items and every one of them is; an empty item list
        /// yields false.
        /// </summary>
        public override bool IsPurelyVisual =>
            ObjectStatusItems.Any() && ObjectStatusItems.All(i => i.IsPurelyVisual);

        public ConflictDetailRow(
            Conflict conflict,
            int displayIndex,
            IDocumentObject obj,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems)
            : base(conflict, displayIndex)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            // Copied into a list at construction, so the row's items stay fixed even if the
            // caller's sequence changes later.
            ObjectStatusItems = objectStatusItems.ToList();
        }
    }
}
