using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Provides access to the registered document types based on the type of a given document instance.
    /// </summary>
    /// <list type="bullet">
    ///     <item>This registry works similar to a <c>Dictionary</c>.</item>
    ///     <item>Document types are collected from all registered <see cref="IDocumentType"/> singleton 
    ///         that are registered in the distillation settings.</item>
    /// </list>
    public interface IDocumentTypeRegistry
    {
        /// <summary>
        /// Gets the document type that corresponds with a given document instance.
        /// </summary>
        /// <remarks>
        /// If the document type cannot be determined, an error is thrown.
        /// </remarks>
        IDocumentType Get(IDocument document);

        /// <summary>
        /// Gets the document type for the given .NET type if it exists. If not, <c>null</c> is returned.
        /// </summary>
        INamedDocumentType Get<TDocument>() where TDocument : INamedDocument;

        /// <summary>
        /// All registered document types (including the non-named ones).
        /// </summary>
        IEnumerable<IDocumentType> AllDocumentTypes { get; }

        /// <summary>
        /// All document types where their <see cref="IDocumentType.Type"/> property returns an <see cref="INamedDocument"/>.
        /// </summary>
        IEnumerable<INamedDocumentType> NamedDocumentTypes { get; }

        /// <summary>
        /// All document types that derive from <see cref="IProjectDocument"/>.
        /// </summary>
        IEnumerable<IProjectDocumentType> ProjectDocumentTypes { get; }
    }
}
