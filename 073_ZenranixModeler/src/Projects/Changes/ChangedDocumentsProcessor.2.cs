/*
 * Reprocesses only the documents of a project that may be affected by recent changes, and caches
 * each document's result with the named objects and document IDs it yielded. The first call, or
 * one with Unknown changes, processes every non-excluded document. Later calls drop cached entries
 * for documents that vanished and redo changed, new or dependent ones.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.ExtensionMethods;

namespace Zenranix.Modeler.Projects.Changes {
    public class ChangedDocumentsProcessor<T> {
        private readonly bool parallel;
        /// <summary>
        /// Keyed by document ID: identifiers of the named objects found, IDs of the documents those
        /// objects belong to, and the processor's result.
        /// </summary>
        [CanBeNull] private ConcurrentDictionary<Guid, (ISet<IIdentifier>, ISet<Guid>, T)> infoPerDocument;

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration",
            Justification = "processDocument has potential side effects and shouldn't be called multiple times for the same document")]
        public IReadOnlyCollection<T> ProcessChangedDocuments(IProject project, ProjectChanges projectChanges,
            Func<IDocument, (IEnumerable<INamedObject>, T)> processDocument) {
            // Excluded documents are left out here, so their cache entries are removed below as if
            // they were deleted.
            var allDocuments = project.GetAllStorageObjects<IDocument>().Where(d => !IsExcluded(d))
                .ToDictionary(d => d.ID, d => d);
            IEnumerable<IDocument> affectedDocs;
            if (infoPerDocument == null || projectChanges.IsUnknown) {
                infoPerDocument = new ConcurrentDictionary<Guid, (ISet<IIdentifier>, ISet<Guid>, T)>();
                affectedDocs = allDocuments.Values;
            }
            else {
                // Remove deleted documents
                Zenranix.Modeler.Utility.EnumerableUtil.ForEach(infoPerDocument.Where(x => !allDocuments.ContainsKey(x.Key)).ToArray(),
                    x => infoPerDocument.TryRemove(x.Key, out _));
                // Example: if processing A yielded an object of document B, A's entry lists B, so
                // a later change or deletion of B reprocesses A even though A itself is unchanged.
                // ToArray fixes the set before processing starts, because processing rewrites the
                // entries this filter reads.
                affectedDocs = allDocuments.Where(x =>
                        projectChanges.ChangedDocumentsIDs.Contains(x.Key) ||
                        !infoPerDocument.TryGetValue(x.Key, out var tuple) ||
                        projectChanges.ChangedDocumentsIDs.Overlaps((IEnumerable<Guid>) tuple.Item2) ||
                        projectChanges.DeletedDocumentsIDs.Overlaps((IEnumerable<Guid>) tuple.Item2))
                    .Select(x => x.Value).ToArray();
            }

            Action<IDocument> action = document => {
                var (changes, result) = processDocument(document);

                var changeArray = changes.ToArray();
                var names = changeArray.OfType<IIdentifiable>().Select(d => d.Identifier)
                    .ToSet(); // It is too complicated to determine whether identifiers have actually changed, just overwrite
                var dependencies = changeArray.OfType<IDocumentObject>().SelectNotNull(docObj => docObj.GetDocument())
                    .Select(doc => doc.ID).ToSet();

                infoPerDocument[document.ID] = (names, dependencies, result);
            };

            // In parallel mode processDocument runs on several threads at once; the concurrent
            // dictionary absorbs the simultaneous writes.
            if (parallel) {
                affectedDocs.AsParallel().ForAll(action);
            } else {
                affectedDocs.ForEach(action);
            }

            return infoPerDocument.Select(x => x.Value.Item3).ToArray();
        }

        public IEnumerable<IIdentifier> AllDependencies => infoPerDocument == null
            ? Enumerable.Empty<IIdentifier>()
            : infoPerDocument.Values.SelectMany(x => x.Item1).Distinct();

        private static bool IsExcluded(IDocument document) =>
            document is INamedDocument namedDocument && namedDocument.Excluded;

        public ChangedDocumentsProcessor(bool parallel) {
            this.parallel = parallel;
        }
    }
}
