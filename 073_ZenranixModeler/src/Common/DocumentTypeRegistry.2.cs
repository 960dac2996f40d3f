/*
 * Central registry of document types and their view providers, filled from injected collections.
 * Init must run before any lookup. It copies the imported types into a list, indexes them by
 * concrete type and by optional interface type, and registers their display names with
 * Description. It also rejects duplicate types, interface types or view providers. The Get
 * overloads map a document's exact runtime type to its registered type and cast it to the narrower
 * interface the caller asks for. GetView finds view providers by type, and GetAllCategorized
 * groups the visible ones for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [Service]
    public class DocumentTypeRegistry : PluginBase<DocumentTypeRegistry>, IDocumentTypeRegistry
    {
        public static readonly INamedDocumentCategory CommonCategory =
            new NamedDocumentCategory("Common", 1);

        public static readonly INamedDocumentCategory PageResourcesCategory =
            new NamedDocumentCategory("Page resources", 101);

        public static readonly INamedDocumentCategory ResourcesCategory =
            new NamedDocumentCategory("Resources", 102);

        /// <summary>
        /// The injected sequences are stored as given; documentTypes holds the copy that the
        /// lookups and the public enumerations use.
        /// </summary>
        readonly IEnumerable<INamedDocumentTypeView> documentTypeViews;
        readonly IEnumerable<IDocumentType> importedDocumentTypes;
        /// <summary>
        /// Maps a document interface type to its concrete document type, so that
        /// GetView&lt;TDocument&gt; can be called with an interface.
        /// </summary>
        readonly Dictionary<Type, Type> typeByInterfaceType = new Dictionary<Type, Type>();
        readonly List<IDocumentType> documentTypes = new List<IDocumentType>();
        readonly Dictionary<Type, IDocumentType> documentTypesByType = new Dictionary<Type, IDocumentType>(); 

        public DocumentTypeRegistry(IEnumerable<IDocumentType> importedDocumentTypes, IEnumerable<INamedDocumentTypeView> documentTypeViews)
        {
            this.importedDocumentTypes = importedDocumentTypes;
            this.documentTypeViews = documentTypeViews;
        }

        public override void Init()
        {
            // Init appends without clearing, so a second call re-adds every type and the duplicate
            // check then fails on the first one.
            documentTypes.AddRange(importedDocumentTypes);

            foreach (var doc in documentTypes)
            {
                // Fill types mapping
                var type = doc.Type;
                // A second document type with the same Type fails here, before anything is
                // recorded for it.
                Validate.Argument(!documentTypesByType.ContainsKey(type), "Document type '" + type.FullName + "' is already registered");
                documentTypesByType.Add(type, doc);
                var interfaceType = doc.InterfaceType;
                if (interfaceType != null)
                {
                    Validate.Argument(!typeByInterfaceType.ContainsKey(interfaceType), "Document interface type '" + interfaceType.FullName + "' is already registered");
                    typeByInterfaceType.Add(interfaceType, type);
                }

                // Fill native de-fullname mappings
                Description.RegisterTypeName(type, false, doc.Name);
                // Name is registered under the false flag and LowerName under the true flag, so
                // Description holds both spellings for the type.
                Description.RegisterTypeName(type, true, doc.LowerName);
            }

            // View providers are checked only after every document type has been indexed, and all
            // repeated Type keys are listed together, comma-separated, in one exception.
            var duplicates = documentTypeViews.Duplicates(p => p.Type).ToList();

            // Validate
            if (duplicates.Any())
            {
                throw new ArgumentException("Multiple Document View Providers for types: " + Zenranix.Modeler.Utility.EnumerableUtil.CommaSeparated(duplicates.Select(t => t.FullName)));
            }
        }

        /// <summary>
        /// Empty until Init has run.
        /// </summary>
        public IEnumerable<IDocumentType> AllDocumentTypes => documentTypes;

        public IEnumerable<INamedDocumentType> NamedDocumentTypes => documentTypes.OfType<INamedDocumentType>();

        public IEnumerable<IProjectDocumentType> ProjectDocumentTypes => documentTypes.OfType<IProjectDocumentType>();

        public IDocumentType Get(IDocument document)
        {
            return GetInner(document.GetType());
        }

        public IProjectDocumentType Get(ProjectDocument document)
        {
            // The cast throws InvalidCastException if the registered type for this document does
            // not implement IProjectDocumentType.
            return (IProjectDocumentType)GetInner(document.GetType());
        }

        public INamedDocumentType Get(INamedDocument document)
        {
            return (INamedDocumentType)GetInner(document.GetType());
        }

        public INamedDocumentType Get<TDocument>() where TDocument : NamedDocument
        {
            return (INamedDocumentType)GetInner(typeof(TDocument));
        }

        private IDocumentType GetInner(Type type)
        {
            // The lookup uses the exact type, so a subclass of a registered document type is not
            // found unless it is registered itself.
            Validate.Argument(documentTypesByType.ContainsKey(type), "Type '" + type.FullName + "' is not a registered type");
            return documentTypesByType[type];
        }

        public INamedDocumentTypeView GetView<TDocument>() where TDocument : INamedDocument
        {
            // If TDocument is a registered interface type, it is replaced by its concrete type;
            // otherwise TDocument itself is used. For example, GetView<IX> with IX mapped to X
            // looks up X's view provider.
            return GetView(typeByInterfaceType.GetOrDefault(typeof(TDocument), typeof(TDocument)));
        }

        public INamedDocumentTypeView GetView(INamedDocument document)
        {
            return GetView(document.GetType());
        }

        INamedDocumentTypeView GetView(Type type)
        {
            // Each call scans the providers linearly and the first match wins; no match throws
            // ArgumentException.
            return documentTypeViews.FirstOrDefault(provider => provider.Type == type)
                ?? throw new ArgumentException("No view provider registered for '" + type.FullName + "'");
        }

        public Dictionary<INamedDocumentCategory, IOrderedEnumerable<INamedDocumentTypeView>> GetAllCategorized()
        {
            // Hidden views are dropped, categories are added in order of weight, and the views in
            // each category are sorted by weight and then name. For example, views with weights 2,
            // 1 and 1 named B, C and A come out as A, C, B.
            return documentTypeViews
                .Where(dt => dt.Visible)
                .GroupBy(dt => dt.Category)
                .OrderBy(group => group.Key.Weight)
                .ToDictionary(
                    group => group.Key,
                    group => group.OrderBy(dt => dt.Weight).ThenBy(dt => dt.Name));
        }
    }
}
