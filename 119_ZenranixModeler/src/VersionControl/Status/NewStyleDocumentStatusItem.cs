/*
 * Holds one document row of a status or diff view. It keeps the model object, its head, mine and
 * new statuses, a list copy of its per-property status items, and display text. The text starts as
 * the object's summary. One constructor can append extra info to it, and SetGroupNumber adds a
 * group prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class NewStyleDocumentStatusItem
    {
        public NewStyleDocumentStatusItem(MprObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
            : this(obj, DocumentStatusKind.None, DocumentStatusKind.None, newStatus, objectStatusItems)
        {
        }

        public NewStyleDocumentStatusItem(
            MprObject obj,
            string additionalInfo,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems) : this(obj, headStatus, mineStatus, DocumentStatusKind.None, objectStatusItems)
        {
            // With summary "Page A" and info "moved", the text becomes "Page A moved". An empty
            // info still adds the trailing space.
            ElementText = ElementText + " " + additionalInfo;
        }

        internal NewStyleDocumentStatusItem(
            MprObject obj,
            DocumentStatusKind headStatus,
            DocumentStatusKind mineStatus,
            DocumentStatusKind newStatus,
            IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            NewStatus = newStatus;
            ElementText = obj.GetSummary();
            ObjectStatusItems = objectStatusItems.ToList();
        }

        public MprObject Object { get; }

        public string ElementText { get; private set; }

        public IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

        public DocumentStatusKind HeadStatus { get; }

        public DocumentStatusKind MineStatus { get; }

        public DocumentStatusKind NewStatus { get; }

        public NewStyleDocumentStatusItem SetGroupNumber(int groupNumber)
        {
            // Changes this item and returns it. Each call adds another prefix, so calling with 3
            // then 4 gives "(4) (3) text".
            ElementText = $"({groupNumber}) {ElementText}";

            return this;
        }
    }
}
