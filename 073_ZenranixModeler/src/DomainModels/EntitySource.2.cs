/*
 * Abstract base for where an entity's data comes from. IsCountable and
 * SupportsAccessRuleConstraints default to true and are read by EntityCapabilities. GetKey may
 * return null. The two legacy model properties have only getters and are recomputed from the
 * abstract methods on every read.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntitySource", SdkName = "DomainModels$EntitySource")]
    public abstract class EntitySource : DocumentObject<IEntity>
    {
        protected EntitySource(IEntity container) : base(container)
        {
        }

        public virtual bool IsCountable { get; } = true;
        public virtual bool SupportsAccessRuleConstraints { get; } = true;   

        [CanBeNull]
        public abstract EntityKey GetKey();

        [ModelProperty("SourceDocumentName", RetentionType.Legacy, SdkName = "sourceDocumentName")]
        private string SourceDocumentName
        {
            get { return GetSourceDocumentName(); }
        }

        [ModelProperty("SourceType", RetentionType.Legacy, SdkName = "sourceType")]
        private string SourceType
        {
            get { return GetSourceType(); }
        }

        protected abstract string GetSourceDocumentName();
        protected abstract string GetSourceType();
    }
}
