using System.Collections.Generic;
using Zenranix.Modeler.Common;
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
    public sealed class MetadataReference : DocumentObject<IDocumentObject>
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
    }
}
