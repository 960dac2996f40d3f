/*
 * One hop in an IndirectEntityRef: the association followed and the entity reached through it.
 * ToPath turns it into an EntityPathStep, and both identifiers are persisted and reported as
 * usages.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Refs
{
  [ModelClass("DomainModels", "EntityRefStep", SdkName = "DomainModels$EntityRefStep")]
  public sealed class EntityRefStep : DocumentObject<IndirectEntityRef>, IHasUsages
  {
    /// <summary>
    /// Both fields are never null, because the constructor and the private setters check each one.
    /// </summary>
    AssociationIdentifier associationId;
    EntityIdentifier destinationEntityId;

    /// <summary>
    /// IndirectEntityRef.ToPath calls this for each step to build its StepsEntityPath.
    /// </summary>
    public EntityPathStep ToPath()
    {
      return new EntityPathStep(AssociationId, DestinationEntityId);
    }

    /// <summary>
    /// The container is typed as IndirectEntityRef, so a step can only live inside such a
    /// reference. IndirectEntityRef's constructor also reassigns the container of each step it
    /// receives.
    /// </summary>
    public EntityRefStep(IndirectEntityRef container, [NotNull] AssociationIdentifier associationId, [NotNull] EntityIdentifier destinationEntityId)
      : base(container)
    {
      if (associationId == null)
        throw new ArgumentNullException("associationId");
      if (destinationEntityId == null)
        throw new ArgumentNullException("destinationEntityId");
      this.associationId = associationId;
      this.destinationEntityId = destinationEntityId;
    }

    /// <summary>
    /// Placeholder identifiers keep both fields non-null.
    /// </summary>
    [UsedImplicitly]
    private EntityRefStep(IndirectEntityRef container)
      : this(container, AssociationIdentifier.FromString("Dummy.Association"), EntityIdentifier.FromString("Dummy.Entity"))
    { }

    [ModelProperty("Association", RetentionType.Embed, SdkName = "association")]
    public AssociationIdentifier AssociationId {
      get {
        return this.associationId;
      }
      private set {
        if (value == null)
          throw new ArgumentNullException("value");
        this.associationId = value;
      }
    }

    [ModelProperty("DestinationEntity", RetentionType.Embed, SdkName = "destinationEntity")]
    public EntityIdentifier DestinationEntityId {
      get {
        return this.destinationEntityId;
      }
      private set {
        if (value == null)
          throw new ArgumentNullException("value");
        this.destinationEntityId = value;
      }
    }

    /// <summary>
    /// Records two usages, one for each identifier, under separate labels.
    /// </summary>
    public void CollectUsages(UsagesInfo usages)
    {
      usages.AddUsage(this, AssociationId, "Association");
      usages.AddUsage(this, DestinationEntityId, "Destination entity");
    }
  }
}
