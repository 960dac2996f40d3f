/*
 * Immutable record of changed and deleted document IDs, where null sets stand for Unknown, meaning
 * everything may have changed. Merging with Unknown stays Unknown, and each read of Empty or
 * Unknown builds a new instance.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Changes {
    public class ProjectChanges {
        private readonly ISet<Guid> changedDocumentsIDs;
        private readonly ISet<Guid> deletedDocumentsIDs;

        private ProjectChanges(ISet<Guid> changedDocumentsIDs, ISet<Guid> deletedDocumentsIDs) {
            this.changedDocumentsIDs = changedDocumentsIDs;
            this.deletedDocumentsIDs = deletedDocumentsIDs;
        }

        public bool IsUnknown => changedDocumentsIDs == null;
        /// <summary>
        /// Only changed IDs count: a value holding deletions but no changes still reports IsEmpty.
        /// </summary>
        public bool IsEmpty => changedDocumentsIDs != null && changedDocumentsIDs.Count == 0;

        public ISet<Guid> ChangedDocumentsIDs => changedDocumentsIDs ?? throw new InvalidOperationException();
        public ISet<Guid> DeletedDocumentsIDs => deletedDocumentsIDs ?? throw new InvalidOperationException();

        public ProjectChanges Combine(ProjectChanges other) {
            if (IsUnknown || other.IsUnknown) {
                return Unknown;
            }

            // Example: changed {A}, deleted {} combined with changed {B}, deleted {C} yields
            // changed {A, B}, deleted {C}, in new sets.
            var changedIDs = new HashSet<Guid>(changedDocumentsIDs);
            changedIDs.UnionWith(other.changedDocumentsIDs);

            var deletedIDs = new HashSet<Guid>(deletedDocumentsIDs);
            deletedIDs.UnionWith(other.deletedDocumentsIDs);

            return new ProjectChanges(changedIDs, deletedIDs);
        }

        /// <summary>
        /// The changed set is copied before the ID is added, while the deleted set is passed on as
        /// is; Unknown returns itself unchanged.
        /// </summary>
        public ProjectChanges With(IDocument changedDocument) => IsUnknown
            ? this
            : new ProjectChanges(new HashSet<Guid>(changedDocumentsIDs) {changedDocument.ID}, deletedDocumentsIDs);

        public static ProjectChanges Empty =>
            new ProjectChanges(new HashSet<Guid>(), new HashSet<Guid>());

        public static ProjectChanges Unknown =>
            new ProjectChanges(null, null);

        public static ProjectChanges From(IEnumerable<Guid> changedDocumentsIDs, IEnumerable<Guid> deletedDocumentsIDs) =>
            new ProjectChanges(changedDocumentsIDs.ToSet(), deletedDocumentsIDs.ToSet());
    }
}
