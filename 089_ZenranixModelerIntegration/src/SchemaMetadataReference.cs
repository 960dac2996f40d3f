/*
 * Immutable holder for one piece of metadata text together with the metadata references it
 * carries, both fixed in the constructor and exposed through IMetadataReference.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.DataContract.Parsers;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Representation of a piece of metadata.
    /// </summary>
    public class SchemaMetadataReference : IMetadataReference
    {
        public SchemaMetadataReference(
            string content,
            IReadOnlyCollection<IMetadataReference> references)
        {
            Content = content;
            References = references;
        }
        public string Content { get; }

        public IReadOnlyCollection<IMetadataReference> References { get; }
    }
}
