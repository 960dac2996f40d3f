/*
 * Caches per-document results of a caller-supplied function between calls and reruns it only where
 * results may be outdated. ProcessChangedDocuments gathers project and protected-module documents,
 * picks which to process from a ProjectChanges, stores each result with its identifiers and the
 * IDs they resolve to, and returns every cached result; CleanUp drops the cache so the next call
 * processes everything.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Projects.Changes
{
    public class ChangedDocumentsProcessor<T>
    {
        private readonly bool parallel;
        private readonly bool includeExcludedDocuments;
        [CanBeNull]
        private ConcurrentDictionary<Guid, (ISet<IIdentifier> dependencies, ISet<Guid> containsIds, T info)> infoPerDocument;

        public ChangedDocumentsProcessor(bool parallel, bool includeExcludedDocuments = false)
        {
            this.parallel = parallel;
            this.includeExcludedDocuments = includeExcludedDocuments;
        }

        public IEnumerable<IIdentifier> AllDependencies
        {
            get
            {
                if (this.infoPerDocument == null)
                {
                    return Array.Empty<IIdentifier>();
                }

                return this.infoPerDocument.Values.SelectMany(x => x.dependencies).Distinct();
            }
        }
        

        public IReadOnlyCollection<T> ProcessChangedDocuments(IProject project, ProjectChanges projectChanges, Func<IDocument, (IEnumerable<IIdentifier> dependencies, T info)> processDocument)
        {
            var protectedModules = project.GetModules(ModuleTypeFilter.Protected, AppStoreModuleFilter.Both).SelectMany(pm => pm.GetAllStorageObjects<IDocument>());
            var allDocuments = new Dictionary<Guid, IDocument>();
            foreach (var document in project.GetAllStorageObjects<IDocument>().Concat(protectedModules).Where(d => this.includeExcludedDocuments || !IsExcluded(d)))
            {
                // On a duplicate ID, a copy already taken from a protected module is kept;
                // otherwise the later copy replaces the earlier one.
                if (allDocuments.TryGetValue(document.ID, out var existingDocument))
                {
                    var module = existingDocument.GetModule();
                    if (module != null && module.ProtectedModule.HasValue)
                    {
                        continue;
                    }
                }

                allDocuments[document.ID] = document;
            }

            IEnumerable<IDocument> documentsToProcess;
            // Without a cache or with unknown changes nothing can be compared, so the cache is
            // rebuilt and every document is processed.
            if (this.infoPerDocument == null || projectChanges.IsUnknown)
            {
                this.infoPerDocument = new ConcurrentDictionary<Guid, (ISet<IIdentifier>, ISet<Guid>, T)>();
                documentsToProcess = allDocuments.Values;
            }
            else
            {
                // Cache entries for documents no longer in the project are dropped first; ToArray
                // snapshots them before removal.
                this.infoPerDocument.Where(x => !allDocuments.ContainsKey(x.Key)).ToArray()
                    .ForEach(x => this.infoPerDocument.TryRemove(x.Key, out _));

                // A document is reprocessed when it changed itself, has no cached entry, or refers
                // to a document that changed or was deleted. Example: A refers to B; editing B
                // puts B in ChangedDocumentsIDs, which overlaps A's containsIds, so A reruns too.
                documentsToProcess = allDocuments
                    .Where(x => projectChanges.ChangedDocumentsIDs.Contains(x.Key) || 
                                ! this.infoPerDocument.TryGetValue(x.Key, out var infoTuple)  || 
                                projectChanges.ChangedDocumentsIDs.Overlaps(infoTuple.containsIds) ||
                                projectChanges.DeletedDocumentsIDs.Overlaps(infoTuple.containsIds))
                    .Select(x => x.Value)
                    .ToArray();
            }

            if (this.parallel)
            {
                documentsToProcess.AsParallel().ForAll(ProcessDocument);
            }
            else
            {
                documentsToProcess.ForEach(ProcessDocument);
            }

            // Results come from the whole cache, not only from documents processed in this call.
            return this.infoPerDocument?.Select(x => x.Value.info).ToArray() ?? Array.Empty<T>();

            void ProcessDocument(IDocument document)
            {
                var (dependencies, info) = processDocument(document);
                var identifiers = dependencies.ToArray();
                var containsIding = identifiers.ToSet();
                // Identifiers that fail to resolve to a document are left out, so they never
                // trigger reprocessing of this document.
                var containsIds = identifiers
                    .Select(identifier => identifier.GetDocument(document))
                    .Where(documentResult => documentResult.Successful)
                    .Select(documentResult => documentResult.Value.ID)
                    .ToSet();
                // Reads the field once so that a concurrent CleanUp turns the write into a no-op
                // instead of writing to null.
                var currentInfoPerDocument = this.infoPerDocument;
                if (currentInfoPerDocument != null)
                {
                    currentInfoPerDocument[document.ID] = (containsIding, containsIds, info);
                }
            }
        }
        

        public void CleanUp()
        {
            this.infoPerDocument = null;
        }
        
        private static bool IsExcluded(IDocument document) => document is INamedDocument ndoc && ndoc.Excluded;
    }
}
