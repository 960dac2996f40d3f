/*
 * Tracks a set of changed documents that can also be in an unknown state, held as a null set.
 * Operations return new instances built from copied sets, and unknown absorbs everything:
 * combining with it or adding to it stays unknown.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
    public class ProjectChanges
    {
        private readonly ISet<IDocument> changedDocuments;

        private ProjectChanges(ISet<IDocument> changedDocuments)
        {
            this.changedDocuments = changedDocuments;
        }

        public bool IsUnknown => changedDocuments == null;
        public bool IsEmpty => changedDocuments != null && changedDocuments.Count == 0;
        /// <summary>
        /// Throws InvalidOperationException when unknown, so callers check IsUnknown first.
        /// </summary>
        public ISet<IDocument> ChangedDocuments => changedDocuments ?? throw new InvalidOperationException();

        public ProjectChanges Combine(ProjectChanges other)
        {
            if (IsUnknown || other.IsUnknown)
            {
                return Unknown;
            }

            var combined = new HashSet<IDocument>(changedDocuments);
            combined.UnionWith(other.changedDocuments);
            return new ProjectChanges(combined);
        }

        public ProjectChanges With(IDocument chnagedDocument)
        {
            if (IsUnknown)
            {
                return this;
            }

            // The set is copied before adding, so the original instance keeps its contents; a
            // duplicate document leaves the count unchanged.
            return new ProjectChanges(new HashSet<IDocument>(changedDocuments) { chnagedDocument });
        }

        /// <summary>
        /// Each access builds a new instance, so two reads are never the same reference.
        /// </summary>
        public static ProjectChanges Empty => new ProjectChanges(new HashSet<IDocument>());
        public static ProjectChanges Unknown => new ProjectChanges(null);
    }
}
