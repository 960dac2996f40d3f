/*
 * Holds a modified document with its fixed new status kind. It passes the object and its status
 * items to the base class and sets the element text from the object's summary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Status
{
    public sealed class ModificationItem : DocumentStatusItem
    {
        public ModificationItem(MprObject obj,  DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
            : base(obj, objectStatusItems)
        {
            NewStatus = newStatus;
            ElementText = obj.GetSummary();
        }

        public DocumentStatusKind NewStatus { get; }
    }
}
