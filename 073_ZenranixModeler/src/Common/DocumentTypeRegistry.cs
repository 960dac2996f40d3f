/*
 * Registry of the document types imported through the constructor. Init copies them into a list
 * and into a dictionary keyed by CLR type, and registers each type's name for descriptions.
 * Lookups by document or CLR type read that dictionary. A type never registered gets an
 * UnknownDocumentType that is created and cached on first lookup. Init must run before any lookup:
 * otherwise the cached unknown entry makes Init's TryAdd for that type fail the registration
 * check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	[Service]
	public class DocumentTypeRegistry : PluginBase<DocumentTypeRegistry>, IDocumentTypeRegistry
	{
		/// <summary>
		/// The shared categories of Categories, under the names the older callers use.
		/// </summary>
		public static readonly INamedDocumentCategory CommonCategory = Categories.CommonCategory;
		public static readonly INamedDocumentCategory PageResourcesCategory = Categories.PageResourcesCategory;
		public static readonly INamedDocumentCategory ResourcesCategory = Categories.ResourcesCategory;

		/// <summary>
		/// Keeps the import order, and AllDocumentTypes returns the types in that order.
		/// </summary>
		private readonly List<IDocumentType> documentTypes;
		/// <summary>
		/// A concurrent dictionary, because lookups may add entries through GetOrAdd.
		/// </summary>
		private readonly ConcurrentDictionary<Type, IDocumentType> documentTypesByType;
		private IEnumerable<IDocumentType> initialDocumentTypes;

		public DocumentTypeRegistry(IEnumerable<IDocumentType> importedDocumentTypes)
		{
			initialDocumentTypes = importedDocumentTypes;
			documentTypes = [];
			documentTypesByType = new();
		}

		public override void Init()
		{
			documentTypes.AddRange(initialDocumentTypes);

			foreach (var type in documentTypes)
			{
				var documentType = type.Type;
				// Two imported types with the same Type make TryAdd return false, so the second
				// one fails the registration check with this message.
				Validate.Argument(documentTypesByType.TryAdd(documentType, type), $"Document type '{documentType.FullName}' is already registered");
				Description.RegisterTypeName(documentType, type.Name.OriginalValue);
				LocalizableDescription.RegisterTypeName(documentType, type.Name);
			}
		}

		public IEnumerable<IDocumentType> AllDocumentTypes => documentTypes;
		public IEnumerable<INamedDocumentType> NamedDocumentTypes => documentTypes.OfType<INamedDocumentType>();
		public IEnumerable<IProjectDocumentType> ProjectDocumentTypes => documentTypes.OfType<IProjectDocumentType>();

		public IDocumentType Get(IDocument document) => GetInner(document.GetType());

		/// <summary>
		/// These casts throw if the registered type lacks the interface. An unregistered
		/// ProjectDocument class also throws here, because UnknownDocumentType is not an
		/// IProjectDocumentType.
		/// </summary>
		public IProjectDocumentType Get(ProjectDocument document) => (IProjectDocumentType)GetInner(document.GetType());

		public INamedDocumentType Get(INamedDocument document) => (INamedDocumentType)GetInner(document.GetType());

		public INamedDocumentType Get<TDocument>() where TDocument : INamedDocument => (INamedDocumentType)GetInner(typeof(TDocument));

		/// <summary>
		/// The visible document type views by category, lightest category first, each ordered by
		/// Weight, then Name (as the older registry, DocumentTypeRegistry.2.cs, gave them to the
		/// new-document dialog). The views are the container's; they are looked up on each call.
		/// </summary>
		public Dictionary<INamedDocumentCategory, IOrderedEnumerable<INamedDocumentTypeView>> GetAllCategorized()
		{
			// Views with Visible false are dropped before grouping, so a category whose views are
			// all hidden gets no entry at all.
			return Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ResolveAll<INamedDocumentTypeView>()
				.Where(dt => dt.Visible)
				.GroupBy(dt => dt.Category)
				.OrderBy(group => group.Key.Weight)
				.ToDictionary(
					group => group.Key,
					group => group.OrderBy(dt => dt.Weight).ThenBy(dt => dt.Name));
		}

		/// <summary>
		/// The factory runs only for a type that is not yet in the dictionary, and its result is
		/// kept for later lookups.
		/// </summary>
		private IDocumentType GetInner(Type type) => documentTypesByType.GetOrAdd(type, t => new UnknownDocumentType(t));

		/// <summary>
		/// Fallback for unregistered classes. Its name comes from LocalizableDescription.Type, it
		/// uses strict naming, its namespace equals its name, and it creates
		/// GenericDocumentIdentifier identifiers. Unlike the DocumentType default, it allows
		/// updating a running project.
		/// </summary>
		private class UnknownDocumentType : INamedDocumentType
		{
			public UnknownDocumentType(Type type)
			{
				Type = type;
			}

			public Type Type { get; }

			public LocalizableString Name => LocalizableDescription.Type(Type);

			public NameConfig NameConfig => NameConfig.Strict;

			public string Namespace => Name.OriginalValue;

			public bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
			{
				return true;
			}

			public Identifier CreateIdentifier(IModule module, string name)
			{
				return new GenericDocumentIdentifier(Type, module.Identifier, name);
			}
		}
	}
}
