/*
 * One hop of an entity path: the association followed and the entity reached through it. Both
 * identifiers are fixed at construction, equality and hashing use both, and Resolve checks the hop
 * against the model starting from a given entity.
 */
using System;
using System.Xml.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public sealed class EntityPathStep
  {
    [NotNull]
    private readonly AssociationIdentifier associationId;
    [NotNull]
    private readonly EntityIdentifier entityId;

    public EntityPathStep([NotNull] AssociationIdentifier associationId, [NotNull] EntityIdentifier entityId)
    {
      this.associationId = associationId;
      this.entityId = entityId;
    }

    [NotNull]
    public AssociationIdentifier AssociationId
    {
      get
      {
        return associationId;
      }
    }

    [NotNull]
    public EntityIdentifier EntityId
    {
      get
      {
        return entityId;
      }
    }

    public override bool Equals(System.Object obj)
    {
      EntityPathStep step = obj as EntityPathStep;
      if (step == null)
      {
        return false;
      }
      // Two steps are equal only when both the association and the entity identifiers are equal,
      // matching the hash below.
      return associationId.Equals(step.associationId) && entityId.Equals(step.EntityId);
    }

    public override int GetHashCode()
    {
      return HashUtil.Combine(associationId.GetHashCode(), entityId.GetHashCode());
    }

    public Result<IEntity> Resolve(IHasContext context, IEntity startObject, AssociationDirection direction = AssociationDirection.Both, bool allowSystemAssocs = true)
    {
      // The association is looked up by identifier among the start object's associations in the
      // given direction, system associations included unless excluded.
      IAssociation association = startObject.GetAssociations(true, direction, AllowedAssociationType.All, allowSystemAssocs).Find(a => a.Identifier.Equals(associationId));
      if (association == null)
      {
        return Result.Failure<IEntity>("{0} has no association '{1}'.", startObject.TypeAndName(false, true), associationId);
      }
      IEntity other = association.OtherSide(startObject);
      if (other == null)
      {
        return Result.Failure<IEntity>("The other side of {0} does not exist.", association.TypeAndName(true, true));
      }
      // The step's own entity is resolved and may be the association's other side or any
      // specialization of it.
      IEntity entity = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(entityId, context);
      if (entity is null) return Result.Failure<IEntity>("");
      // For example, if the other side is Animal and the step names Dog, a specialization of
      // Animal, the result is Dog.
      if (!entity.IsSpecializationOf(other))
        return Result.Failure<IEntity>("{0} does not lead to {1}.", association.TypeAndName(false, true), entity.TypeAndName(true, true));
      return Result.Success<IEntity>(entity);
    }

    public EntityRefStep ToRef()
    {
      // The step reference is created without a container.
      return new EntityRefStep(null, AssociationId, EntityId);
    }
  }
}
