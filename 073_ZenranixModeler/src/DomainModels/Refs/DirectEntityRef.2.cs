/*
 * Names an entity directly by identifier, with no association steps. The destination is the entity
 * itself, the path is a RootEntityPath on that identifier, and the identifier is the one embedded
 * property, reported as an "Entity" usage.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [UINameAttribute("Entity")]
  [ModelClass("DomainModels", "DirectEntityRef", SdkName = "DomainModels$DirectEntityRef")]
  public sealed class DirectEntityRef : EntityRef, IHasUsages
  {
    EntityIdentifier entityId;

    /// <summary>
    /// No navigation happens here, so the destination always equals EntityId.
    /// </summary>
    public override EntityIdentifier DestinationEntityId {
      get {
        return EntityId;
      }
    }

    public override EntityPath ToPath()
    {
      return new RootEntityPath(EntityId);
    }

    public DirectEntityRef(IDocumentObject container, [NotNull] EntityIdentifier entityId)
      : base(container)
    {
      if (entityId == null)
        throw new System.ArgumentNullException("entityId");
      this.entityId = entityId;
    }

    /// <summary>
    /// The placeholder identifier keeps entityId non-null, and the constructor and setter both
    /// reject null.
    /// </summary>
    [UsedImplicitly]
    private DirectEntityRef(IDocumentObject container)
      : this(container, EntityIdentifier.FromString("Dummy.Entity"))
    { }

    [ModelProperty("Entity", RetentionType.Embed, SdkName = "entity")]
    public EntityIdentifier EntityId {
      get {
        return entityId;
      }
      private set {
        if (value == null)
          throw new System.ArgumentNullException("value");
        this.entityId = value;
      }
    }

    public void CollectUsages(UsagesInfo usages)
    {
      usages.AddUsage(this, EntityId, "Entity");
    }
  }
}
