/*
 * Two status items wrap a document object and set their display text from its summary. The
 * conflict item records the head-side and mine-side status kinds and an optional conflict. The
 * modification item records a single new status kind. Both can prefix that text with a group
 * number and return themselves.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
    /// <summary>
    /// A status item refering to a conflict in a document on the repository side.
    /// </summary>
    public sealed class NewStyleConflictItem : NewStyleDocumentStatusItem
    {
        /// <summary>
        /// ElementText starts as the object's summary, so a later SetAdditionalInfo call has text
        /// to prefix.
        /// </summary>
        public NewStyleConflictItem(MprObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, IEnumerable<ObjectStatusItem> objectStatusItems, Option<Conflict> newStyleConflict) : base(obj, objectStatusItems)
        {
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            NewStyleConflict = newStyleConflict;
            ElementText = obj.GetSummary(false);
        }

        public DocumentStatusKind HeadStatus { get; }
        public DocumentStatusKind MineStatus { get; }

        public Option<Conflict> NewStyleConflict { get; }

        public NewStyleConflictItem SetAdditionalInfo(int groupNumber)
        {
            // Builds on the current text, so groupNumber 3 turns "Page" into "(3) Page", and a
            // second call would add a second prefix.
            ElementText = string.Format("({0}) {1}", groupNumber, ElementText);
            return this;
        }
    }

    /// <summary>
    /// A status item refering to a modification in a document on the working copy side.
    /// </summary>
    public sealed class NewStyleModificationItem : NewStyleDocumentStatusItem
    {
        public NewStyleModificationItem(MprObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems) : base(obj, objectStatusItems)
        {
            NewStatus = newStatus;
            ElementText = obj.GetSummary(false);
        }

        public DocumentStatusKind NewStatus { get; }

        /// <summary>
        /// Works like the conflict item's version and returns this, so it can be chained after
        /// construction.
        /// </summary>
        public NewStyleModificationItem SetAdditionalInfo(int groupNumber)
        {
            ElementText = string.Format("({0}) {1}", groupNumber, ElementText);
            return this;
        }
    }

}
