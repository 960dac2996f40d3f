using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers
{
    /// <summary>
    /// Contract each metadata-format parser implements to resolve references and build the data
    /// contract model.
    /// </summary>
    public interface IDataContractParser
    {
        /// <summary>
        /// Returns the URI's referenced by the given metadata.
        /// </summary>
        /// <param name="metadata">The metadata document to analyze.</param>
        /// <returns>Everything referenced relative to the document.</returns>
        IReadOnlyList<Uri> GetReferences(string metadata);

        /// <summary>
        /// Structures a given list of references; this can give a better understanding of dependencies between references.
        /// If not supported None is returend.
        /// </summary>
        /// <param name="metadata">The metadata document to use as root for any unrestructured reference.</param>
        /// <param name="unstructuredReferences">The unstructured references.</param>
        /// <returns>The structured references as a tree.</returns>
        [CanBeNull] IEnumerable<IMetadataReference> RestructureReferences(string metadata, IEnumerable<string> unstructuredReferences);

        /// <summary>
        /// Parses the given metadata and references into a zenranix data
        /// contract object model.
        /// </summary>
        /// <param name="metadataReferences">The metadata to parse.</param>
        /// <param name="enableNonCountableEntities">True when all entities need to be imported as non countable.</param>
        /// <returns>Parsed metadata.</returns>
        DataContractParseResult Parse(IMetadataReference metadataReferences, bool enableNonCountableEntities);
    }

    /// <summary>
    /// A metadata document together with the documents it references, forming a tree.
    /// </summary>
    public interface IMetadataReference
    {
        string Content { get; }

        IReadOnlyCollection<IMetadataReference> References { get; }
    }
}
