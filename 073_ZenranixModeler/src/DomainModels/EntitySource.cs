/*
 * Abstract base for where an entity's data comes from. Subclasses supply the key, capabilities,
 * analytics description, source document name and source type. The two private properties expose
 * the name and type as ignored model properties, and compute them on every read.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Capabilities;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntitySource", SdkName = "DomainModels$EntitySource")]
    public abstract class EntitySource : DocumentObject<IEntity>
    {
        protected EntitySource(IEntity container) : base(container)
        {

        }

        public abstract EntityKey GetKey();

        [ModelProperty("SourceDocumentName", RetentionType.Ignored, SdkName = "sourceDocumentName")]
        private string SourceDocumentName => GetSourceDocumentName();

        protected abstract string GetSourceDocumentName();

        [ModelProperty("SourceType", RetentionType.Ignored, SdkName = "sourceType")]
        private string SourceType => GetSourceType();

        protected abstract string GetSourceType();

        public abstract IEntityCapabilities Capabilities { get; }
        public abstract string AnalyticsDescription { get; }
    }
}
