/*
 * A path with no steps, made only of its starting entity identifier, which is both its single
 * identifier and its end point. Adding a step turns it into a StepsEntityPath, and equality and
 * hashing depend on the identifier alone.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public class RootEntityPath : EntityPath
  {
    private readonly EntityIdentifier entityId;

    public RootEntityPath(IEntity enclosingEntity) :
      this(enclosingEntity.Identifier)
    {
    }

    public RootEntityPath(EntityIdentifier entityId)
    {
      // The identifier must not be null, since the end point, description and hash all read it.
      Validate.ArgumentNotNull(entityId, "entityId");
      this.entityId = entityId;
    }

    public override bool HasSteps
    {
      get
      {
        return false;
      }
    }

    public override EntityPath AddStep(EntityPathStep step)
    {
      // The new path holds only the step; this root identifier is not carried over, so the
      // starting entity must be known from elsewhere, as CheckSteps does with the enclosing
      // entity.
      return new StepsEntityPath(step);
    }

    public override IEnumerable<IIdentifier> Identifiers
    {
      get
      {
        yield return entityId;
      }
    }

    public override string ToString()
    {
      return entityId.ToString();
    }

    public override string GetDescription()
    {
      return entityId.Name;
    }

    public override Result CheckAssociationTypes(Zenranix.Modeler.Projects.IHasContext context, PathAssociationType pathType)
    {
      // A path without steps has no associations to check, so every path type accepts it.
      return Result.Success();
    }

    public override EntityIdentifier EndPointId
    {
      get
      {
        return entityId;
      }
    }

    public override EntityRef ToRef(IDocumentObject container = null)
    {
      return new DirectEntityRef(container, entityId);
    }

    private bool Equals(RootEntityPath other)
    {
      if (object.ReferenceEquals(null, other))
        return false;
      if (object.ReferenceEquals(this, other))
        return true;
      return object.Equals(other.entityId, entityId);
    }

    	public override bool Equals(System.Object obj)
    	{
    	  if (ReferenceEquals(null, obj)) return false;
    	  if (ReferenceEquals(this, obj)) return true;
    	  // Any object that is not a RootEntityPath, including a StepsEntityPath, compares
    	  // unequal.
    	  return Equals(obj as RootEntityPath);
    	}

    	public override int GetHashCode()
    	{
    		return entityId.GetHashCode();
    	}
  }
}
