/*
 * Turns grouped merge differences into document status rows for a commit view.
 * GetDocumentStatusItems walks the groups in order and converts only object-change differences. It
 * tags each row with its 1-based group number. Each conversion looks up the changed object in the
 * base-contents dictionary and passes every property change to a SequencedObjectsCreator, which
 * expands it into per-property status lines.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using ObjectType = Zenranix.Modeler.Storage.Mpr.MprObject;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class DifferenceToDocumentStatusItemConverter
    {
        /// <summary>
        /// Base objects keyed by ID. Every changed object must be present here, and the same
        /// dictionary is passed on to resolve deleted objects.
        /// </summary>
        private readonly Dictionary<Guid, ObjectType> baseContentsDictionary;

        public DifferenceToDocumentStatusItemConverter(Dictionary<Guid, ObjectType> baseContentsDictionary)
        {
            this.baseContentsDictionary = baseContentsDictionary;
        }

        public IReadOnlyList<NewStyleDocumentStatusItem> GetDocumentStatusItems(
            IEnumerable<IReadOnlyList<IDifference>> groupedDiffs)
        {
            var documentStatusItems = new List<NewStyleDocumentStatusItem>();
            var groupNumber = 0;

            foreach (var group in groupedDiffs)
            {
                // Every group is counted, even one with no object changes, so numbers can skip.
                // For example, groups [object change], [other], [object change] give rows (1) and
                // (3).
                groupNumber++;

                foreach (var difference in group.OfType<ObjectChangeDifference>())
                {
                    documentStatusItems.Add(GenerateDocumentStatusItemFromObjectChange(difference).SetGroupNumber(groupNumber));
                }
            }

            return documentStatusItems;
        }

        private NewStyleDocumentStatusItem GenerateDocumentStatusItemFromObjectChange(
            ObjectChangeDifference difference)
        {
            // The dictionary indexer throws KeyNotFoundException if the changed ID is not in the
            // base contents.
            var baseObject = baseContentsDictionary[difference.ID];

            var sequencedObjectsCreator = new SequencedObjectsCreator(baseContentsDictionary);

            var objectStatuses = new List<ObjectStatusItem>();

            foreach (var change in difference.Changes)
            {
                var statusItems = sequencedObjectsCreator.GenerateObjectStatusItems(baseObject, change);
                objectStatuses.AddRange(statusItems);
            }

            return new NewStyleDocumentStatusItem(
                obj: baseObject,
                newStatus: DocumentStatusKind.ChangesInCommit,
                objectStatusItems: objectStatuses);
        }
    }
}
