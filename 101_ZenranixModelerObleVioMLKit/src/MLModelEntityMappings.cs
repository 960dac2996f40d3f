/*
 * One side, input or output, of an ML model mapping: an optional domain entity plus a list of
 * tensor mapping elements, owned by an MLModelMappings object. Its identifier skips a level: it
 * takes the document's identifier from its container's container and combines it with Name.
 * FullName shows that identifier as text.
 */
namespace Zenranix.Modeler.ObleVio.MLKit
{
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using System.Collections.Generic;

    [SelectableElement]
    [ModelClass("MLMappings", "MLModelEntityMappings", SdkName = "MLMappings$MLModelEntityMappings")]
    public sealed class MLModelEntityMappings : DocumentObject<MLModelMappings>, IHasUsages, IMLModelEntityMappings
    {
        private readonly Zenranix.Modeler.Utility.UndoAware<DomainModels.EntityIdentifier?> _entityId;
        private readonly Undo.UndoAwareList<TensorMappingElement> mappings;

        /// <summary>
        /// Container is the MLModelMappings and its Container is the document, so both links must
        /// be set; the Input and Output setters and the document's MlModelMappings setter set them.
        /// </summary>
        public new MLModelEntityMappingsIdentifier Identifier => new(Container.Container.Identifier, Name);

        Identifier IIdentifiable.Identifier => Identifier;

        [UINameProperty]
        public string FullName => Identifier.ToString();

        public string Name { get; }

        /// <summary>
        /// Only this constructor assigns Name; the single-argument one leaves it unassigned.
        /// </summary>
        public MLModelEntityMappings(MLModelMappings container, string name) : this(container)
        {
            Name = name;
        }

        public MLModelEntityMappings(MLModelMappings container) : base(container)
        {
            _entityId = new Zenranix.Modeler.Utility.UndoAware<DomainModels.EntityIdentifier?>(this, null);
            mappings = new Undo.UndoAwareList<TensorMappingElement>(this);
        }

        [ModelProperty("Entity", RetentionType.Required, SdkName = "entity", Optional = true)]
        public DomainModels.EntityIdentifier? EntityId
        {
            get => _entityId.Value;
            set => _entityId.Value = value;
        }

        [ModelProperty("Mappings", RetentionType.Required, SdkName = "mappings")]
        public IList<TensorMappingElement> Mappings
        {
            get => mappings;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the entity even when EntityId is null.
            addUsage(this, EntityId, "Entity");
        }
    }
}
