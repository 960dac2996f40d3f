/*
 * Holds a document in conflict with its fixed head and mine status kinds. The object and its
 * object status items go to the base class, and the element text comes from the object's summary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Status
{
    public sealed class ConflictItem : DocumentStatusItem
    {
        public ConflictItem(MprObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus,  IEnumerable<ObjectStatusItem> objectStatusItems)
            : base(obj, objectStatusItems)
        {
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            ElementText = obj.GetSummary();
        }

        public DocumentStatusKind HeadStatus { get; }

        public DocumentStatusKind MineStatus { get; }
    }
}
