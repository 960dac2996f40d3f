using Zenranix.Common;
using Zenranix.Modeler.Common.CodeActions;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using System;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Represents a document type which can be a leaf in the explorer tree. This does not mean the document
    /// is made visible in the toolbox as this is indicated by <see cref="INamedDocumentType.IsToolboxVisible"/>.
    /// </summary>
    [RegisterAll]
    public interface INamedDocumentTypeView
    {
        /// <summary>
        /// Document class this view handles.
        /// </summary>
        Type Type { get; }

        LocalizableString Name { get; }

        bool Visible { get; }

        /// <summary>
        /// If the document is rendered in a category, this should be a non-null instance.
        /// </summary>
        INamedDocumentCategory? Category { get; }

        /// <summary>
        /// An optional prefix for this type of element. The name of a newly created document will have this as its default value.
        /// Could also be used as icon for those documents.
        /// </summary>
        /// <remarks>
        /// Note that this is non-localized and must be A-Z, letter only.
        /// </remarks>
        string NamePrefix { get; }

        /// <summary>
        /// The relative weight for sorting.
        /// 0.1, 0.2, 1, 11 could all be valid weights.
        /// Equal weights will be sorted alphabetically.
        /// The scale is 0-99, with 99 being the highest, zero being the lowest and 50 a default.
        /// </summary>
        float Weight { get; }

        /// <summary>
        /// The editor is being opened after creating a new document if this is true. This is true by default.
        /// </summary>
        bool EditNewDocument { get; }

        /// <summary>
        /// Returns an empty Option when no document is created. Without suggestedName, the name
        /// starts from NamePrefix, as described for that property.
        /// </summary>
        Option<INamedDocument> CreateDocument(IFolder container, string? suggestedName = null);

        /// <summary>
        /// Builds the explorer tree node for an existing document of this type.
        /// </summary>
        ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider,
            INamedDocument doc, ProjectExplorerTreeInfo info);

        /// <summary>
        /// Entry used by find documents to match and show documents of this type.
        /// </summary>
        IFindDocumentsEntry GetFindDocumentsEntry();
    }
}
