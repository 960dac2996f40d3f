using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
	public static class FolderUtil
	{
		/// <summary>
		/// Collects documents of every module in system, app store and user categories, not only
		/// the current folder tree.
		/// </summary>
		public static IEnumerable<TDocument> GetVisibleDocuments<TDocument>(this IHasContext context) where TDocument : INamedDocument
		{
			return context.GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser).SelectMany(module => module.GetDocuments<TDocument>());
		}

		public static IEnumerable<TDocument> GetDocuments<TDocument>(this IFolder folder, bool includeExcludedDocuments = false)
			where TDocument : INamedDocument
		{
			// The predicate already keeps only TDocument instances, so the Cast cannot fail.
			return folder.GetDocuments(d => d is TDocument, includeExcludedDocuments).Cast<TDocument>();
		}

		public static IEnumerable<TDocument> GetDocuments<TDocument>(this IFolder folder, Predicate<TDocument> predicate, bool includeExcludedDocuments = false)
			where TDocument : INamedDocument
		{
			Validate.ArgumentNotNull(predicate, nameof(predicate));

			return folder.GetDocuments(d => d is TDocument casted && predicate(casted), includeExcludedDocuments).OfType<TDocument>();
		}

		public static IEnumerable<INamedDocument> GetDocuments(this IFolder folder, Func<INamedDocument, bool> predicate, bool includeExcludedDocuments = false)
		{
			Validate.ArgumentNotNull(predicate, nameof(predicate));

			// GetDocumentsInner always returns excluded documents too, so exclusion is filtered
			// here, before the caller's predicate runs.
			return folder.GetDocumentsInner().Where(includeExcludedDocuments ? predicate : d => !(d as NamedDocument).Apply(nd => nd.Excluded) && predicate(d));
		}

		private static IEnumerable<INamedDocument> GetDocumentsInner(this IFolder folder)
		{
			return folder.GetDocuments(true, true);
		}

		/// <summary>
		/// Creates a new document in this folder, prompting the user for its name
		/// </summary>
		/// <param name="initDocument">A function to initialize the document which is called before it is saved. If this function returns false, no file is saved and no event raised.</param>
		public static Option<TDocument> CreateAndSaveDocument<TDocument>(this IFolder folder, string suggestedName = null, Func<TDocument, bool> initDocument = null) where TDocument : class, INamedDocument
		{
			var document = folder.CreateDocument(suggestedName, initDocument);

			// The document is added and saved only if creation and initDocument both succeeded.
			document.Do(doc => folder.AddDocument(doc, save: true));

			return document;
		}

		/// <summary>
		/// Creates a new document in the given folder, specified by name.
		/// </summary>
		public static TDocument CreateDocumentNoPrompt<TDocument>(this IFolder folder, string proposedName, bool save, Action<TDocument> initDocument = null) where TDocument : class, INamedDocument
		{
			var documentType = ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<TDocument>();
			// The unique name comes from the whole module, not only this folder.
			var uniqueName = folder.GetModule().GetUniqueDocumentName(documentType, proposedName);
			return folder.CreateDocumentWithUniqueName(uniqueName, save, initDocument);
		}

		/// <summary>
		/// Finds or creates (and saves) a document in the given folder, creating it with the given name.
		/// </summary>
		public static TDocument FindOrCreateDocumentNoPrompt<TDocument, TIdentifiable>(this IFolder folder, IIdentifier<TIdentifiable> identifier,
			Action<TDocument> initDocument = null)
			where TDocument : class, TIdentifiable
			where TIdentifiable : class, INamedDocument
		{
			// If the identifier resolves to a document of another type, this cast throws. A null
			// result leads to creation.
			var findDocument = (TDocument) identifier.Resolve(folder);
			if (findDocument == null)
			{
				// The identifier's name is used as given, without GetUniqueDocumentName.
				findDocument = folder.CreateDocumentWithUniqueName(identifier.Name, save: true, initDocument: initDocument);
			}

			return findDocument;
		}

		private static TDocument CreateDocumentWithUniqueName<TDocument>(this IFolder folder, string uniqueName, bool save, Action<TDocument> initDocument = null) where TDocument : class, INamedDocument
		{
			// TDocument must have a constructor taking (FolderBase, string), which is called by
			// reflection.
			var document = (TDocument) TypeUtil.InvokeConstructor(typeof (TDocument), new[] {typeof (FolderBase), typeof (string)}, folder, uniqueName);
			// initDocument runs before AddDocument, so before any save or document-added event.
			initDocument?.Invoke(document);

			folder.AddDocument(document, save: save);
			return document;
		}
	}
}
