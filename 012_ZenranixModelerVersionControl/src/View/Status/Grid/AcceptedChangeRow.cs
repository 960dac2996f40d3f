/*
 * Grid rows for changes already accepted from one side of a merge. They show the object's
 * description and icon, plus the head and mine statuses with their captions. The abstract base
 * holds the object, both statuses and a copied list of status items. The two subclasses differ
 * only in which side carries the new status; the other side is fixed to None.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.VersionControl.Status;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.View.Status.Grid
{
    internal abstract class AcceptedChangeRow : ConflictsGridRow
    {
        private readonly IDocumentObject obj;
        private readonly DocumentStatusKind headStatus;
        private readonly DocumentStatusKind mineStatus;

        public override string ElementText => obj.GetDescription();
        public override Image Icon => GetElementIcon(obj);
        public override Image HeadStatusIcon => RevUtil.GetEtoIcon(headStatus);
        public override string HeadStatusCaption => EnumUtil.GetCaption(headStatus);
        public override Image MineStatusIcon => RevUtil.GetEtoIcon(mineStatus);
        public override string MineStatusCaption => EnumUtil.GetCaption(mineStatus);
        public override Option<IDocumentObject> ObjectOption => Option.Some(obj);
        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }
        /// <summary>
        /// True only when there is at least one item and every item is purely visual. The Any check
        /// matters because All returns true on an empty list, so a row with no items counts as not
        /// purely visual.
        /// </summary>
        public override bool IsPurelyVisual =>
            ObjectStatusItems.Any() && ObjectStatusItems.All(i => i.IsPurelyVisual);

        protected AcceptedChangeRow(
            IDocumentObject obj,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            this.obj = obj;
            this.headStatus = headStatus;
            this.mineStatus = mineStatus;
            // Materialises the sequence once, so later reads see a fixed list and never re-run a
            // lazy query.
            ObjectStatusItems = objectStatusItems.ToList();
        }
    }

    internal class AcceptedHeadChangeRow : AcceptedChangeRow
    {
        /// <summary>
        /// Change came from head; mine is None.
        /// </summary>
        public AcceptedHeadChangeRow(IDocumentObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
            : base(obj, newStatus, DocumentStatusKind.None, objectStatusItems)
        {
        }
    }

    internal class AcceptedMineChangeRow : AcceptedChangeRow
    {
        /// <summary>
        /// Change came from mine; head is None.
        /// </summary>
        public AcceptedMineChangeRow(IDocumentObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
            : base(obj, DocumentStatusKind.None, newStatus, objectStatusItems)
        {
        }
    }
}
