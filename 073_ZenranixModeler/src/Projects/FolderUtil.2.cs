/*
 * Extension helpers for finding and creating documents. Lookups read a folder's recursive document
 * listing, filter by type and predicate, and drop excluded documents unless asked for them.
 * GetVisibleDocuments collects documents of a type from the project's system, app store and user
 * modules. CreateAndSaveDocument pairs FolderBase.CreateDocument with AddDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects
{
    public static class FolderUtil
    {
        public static IEnumerable<TDocument> GetVisibleDocuments<TDocument>(this IHasContext context) where TDocument : INamedDocument
        {
            // Visibility depends only on module category; the context serves just to find the
            // project.
            return context.GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser).SelectMany(module => module.GetDocuments<TDocument>());
        }

        public static IEnumerable<TDocument> GetDocuments<TDocument>(this IFolder folder, bool includeExcludedDocuments = false) where TDocument : INamedDocument
        {
            // Delegates to the predicate overload, so the exclusion handling is shared.
            return folder.GetDocuments(d => d is TDocument, includeExcludedDocuments).Cast<TDocument>();
        }

        public static IEnumerable<TDocument> GetDocuments<TDocument>(this IFolder folder, Predicate<TDocument> predicate, bool includeExcludedDocuments = false)
            where TDocument : INamedDocument
        {
            // These methods aren't iterators, so the null check runs at call time while the
            // filtering stays lazy.
            Validate.ArgumentNotNull(predicate, "predicate");
            // The type test runs first, so predicate only ever sees TDocument values.
            return folder.GetDocuments(d => d is TDocument && predicate((TDocument)d), includeExcludedDocuments).OfType<TDocument>();
        }

        public static IEnumerable<INamedDocument> GetDocuments(this IFolder folder, Func<INamedDocument, bool> predicate, bool includeExcludedDocuments = false)
        {
            // When excluded documents are left out, && stops before predicate, so it never sees
            // excluded documents.
            Validate.ArgumentNotNull(predicate, "predicate");

            // First get all documents (even the excluded ones, so we won't have to use excluded in our predicate) ...
            return GetDocumentsInner(folder)
                // ... and then filter them.
                .Where(includeExcludedDocuments
                    ? predicate
                    : d => !(d as NamedDocument).Apply(nd => nd.Excluded, false) && predicate(d));
        }

        private static IEnumerable<INamedDocument> GetDocumentsInner(this IFolder folder)
        {
            // Always recursive with excluded documents included; the callers apply the exclusion
            // filter.
            return folder.GetDocuments(recursive: true, includeExcluded: true);
        }

        public static TDocument CreateAndSaveDocument<TDocument>(this IFolder folder, string suggestedName = null, Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument
        {
            var document = folder.CreateDocument<TDocument>(suggestedName, initDocument);
            // Null covers both a view that made no document and an initDocument that returned
            // false; nothing is added then.
            if (document == null)
            {
                return null;
            }

            // save writes the document through IStorageUI, raiseStructureChanged notifies the
            // project, and addedByUser keeps its default of true.
            folder.AddDocument(document, save: true, raiseStructureChanged: true);

            return document;
        }
    }
}
