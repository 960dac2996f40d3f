/*
 * Status item for a conflicting object that derives directly from DocumentStatusItem, not from
 * ConflictsGridRow. It carries its object and both statuses as plain properties, and its Icon is
 * not an override.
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
    internal class LegacyConflictRow : DocumentStatusItem
    {
        public LegacyConflictRow(IDocumentObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            ObjectStatusItems = objectStatusItems.ToList();
        }

        public IDocumentObject Object { get; }
        public DocumentStatusKind HeadStatus { get; }
        public DocumentStatusKind MineStatus { get; }
        public Image Icon => GetElementIcon(Object);

        public override IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }
        public override Option<IDocumentObject> ObjectOption => Option.Some(Object);
        /// <summary>
        /// Fixed to false whatever the status items are, unlike the rows that inspect their items.
        /// </summary>
        public override bool IsPurelyVisual => false;
    }
}
