/*
 * Immutable set of changed and deleted document IDs, or an Unknown marker with no sets meaning
 * changes could not be tracked. Combine and With return new instances, and Unknown absorbs
 * everything, so any unknown step leaves the result unknown.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Changes
{
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class ProjectChanges
    {
        private readonly ISet<System.Guid> changedDocumentsIDs;
        private readonly ISet<System.Guid> deletedDocumentsIDs;

        private ProjectChanges(ISet<System.Guid> changedDocumentsIDs, ISet<System.Guid> deletedDocumentsIDs)
        {
            this.changedDocumentsIDs = changedDocumentsIDs;
            this.deletedDocumentsIDs = deletedDocumentsIDs;
        }

        public bool IsUnknown => this.changedDocumentsIDs == null;

        /// <summary>
        /// Only changed IDs count: an instance with deleted IDs but no changed ones still reports
        /// empty.
        /// </summary>
        public bool IsEmpty => this.changedDocumentsIDs != null && this.changedDocumentsIDs.Count == 0;

        public ISet<System.Guid> ChangedDocumentsIDs => this.changedDocumentsIDs ?? throw new System.InvalidOperationException();

        public ISet<System.Guid> DeletedDocumentsIDs => this.deletedDocumentsIDs ?? throw new System.InvalidOperationException();

        public ProjectChanges Combine(ProjectChanges other)
        {
            if (this.IsUnknown || other.IsUnknown)
            {
                return Unknown;
            }
            // Copies before the union so neither operand's sets are modified. Example: {A}
            // combined with {B} gives {A, B}.
            var changedIds = new HashSet<System.Guid>(this.changedDocumentsIDs);
            changedIds.UnionWith(other.changedDocumentsIDs);
            var deletedIds = new HashSet<System.Guid>(this.deletedDocumentsIDs);
            deletedIds.UnionWith(other.deletedDocumentsIDs);
            return new ProjectChanges(changedIds, deletedIds);
        }
        
        public ProjectChanges With(IDocumentBase changedDocument)
        {
            // Non-IDocument arguments and an Unknown state leave the instance unchanged; the
            // deleted set is shared with the new instance, not copied.
            if (!(changedDocument is IDocument document) || this.IsUnknown) return this;
            var ids = new HashSet<System.Guid>(this.changedDocumentsIDs);
            ids.Add(document.ID);
            return new ProjectChanges(ids, deletedDocumentsIDs);
        }

        /// <summary>
        /// Each access builds fresh sets, so instances never share mutable state through Empty.
        /// </summary>
        public static ProjectChanges Empty => new ProjectChanges(new HashSet<System.Guid>(), new HashSet<System.Guid>());

        public static ProjectChanges Unknown => new ProjectChanges(null, null);

        public static ProjectChanges From(IEnumerable<System.Guid> changedDocumentsIDs, IEnumerable<System.Guid> deletedDocumentsIDs) => new ProjectChanges(changedDocumentsIDs.ToSet(), deletedDocumentsIDs.ToSet());

        private string DebuggerDisplay => this.IsUnknown ? "Unknown" :
            this.IsEmpty ? "Empty" :
            $"ChangedDocuments = {this.ChangedDocumentsIDs.Count}, DeletedDocuments = {this.DeletedDocumentsIDs.Count}";
    }
}
