using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A metadata document that a consumed OData service's metadata refers to (an edmx:Reference),
    /// kept with the service: where it was read from, its content, and the documents it refers to
    /// in turn.
    /// </summary>
    [ModelClass("Rest", "MetadataReference", SdkName = "Rest$MetadataReference")]
    public sealed class MetadataReference : DocumentObject<IDocumentObject>, IMetadataReference
    {
        private readonly UndoAware<string> _uri;
        private readonly UndoAware<string> _metadata;
        private readonly UndoAwareList<MetadataReference> metadataReferences;

        public MetadataReference(IDocumentObject container) : base(container)
        {
            _uri = new UndoAware<string>(this, string.Empty);
            _metadata = new UndoAware<string>(this, string.Empty);
            metadataReferences = new UndoAwareList<MetadataReference>(this);
        }

        /// <summary>
        /// The address as written in the referring document (it may be relative).
        /// </summary>
        [ModelProperty("Uri", RetentionType.Persistent, SdkName = "uri")]
        public string Uri
        {
            get => _uri.Value;
            set => _uri.Value = value;
        }

        [ModelProperty("Metadata", RetentionType.Persistent, SdkName = "metadata")]
        public string Metadata
        {
            get => _metadata.Value;
            set => _metadata.Value = value;
        }

        [ModelProperty("MetadataReferences", RetentionType.Persistent, SdkName = "metadataReferences", Mergeable = true)]
        public IList<MetadataReference> MetadataReferences => metadataReferences;

        string IMetadataReference.Content => Metadata;

        IReadOnlyCollection<IMetadataReference> IMetadataReference.References => MetadataReferences.Cast<IMetadataReference>().ToList();

        /// <summary>
        /// The stored form of a reference the contract parser restructured: its content, and the
        /// references under it in the same tree shape.
        /// </summary>
        public static MetadataReference Create(IMetadataReference reference, IDocumentObject container)
        {
            var metadataReference = new MetadataReference(container) { Metadata = reference.Content };
            foreach (var child in reference.References ?? new IMetadataReference[0])
            {
                metadataReference.MetadataReferences.Add(Create(child, metadataReference));
            }
            return metadataReference;
        }
    }
}
