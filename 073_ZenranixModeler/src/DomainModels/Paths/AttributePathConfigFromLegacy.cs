/*
 * Lets attribute-path rules be checked with entity-path machinery. AttributePathAsEntityPath wraps
 * an IAttributePathConfig and answers IsValidPath with the wrapped IsValidAttributePath, so an
 * entity-path checker can validate the entity part of an attribute path.
 * AttributePathConfigFromLegacy builds entity-path rules from the flags of a
 * LegacyAttributePathConfig and keeps the legacy object for its allowed types.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  internal class AttributePathAsEntityPath : IEntityPathConfig, IAttributePathConfig
  {
    [NotNull]
    private readonly IAttributePathConfig config;

    public AttributePathAsEntityPath([NotNull] IAttributePathConfig config)
    {
      this.config = config;
    }

    public IEnumerable<System.Type> AllowedTypes => config.AllowedTypes;

    public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
    {
      return config.IsValidAssociation(context, path, association);
    }

    public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
    {
      // Entity-path validation is routed to the attribute-path rule, so the wrapped config
      // decides.
      return IsValidAttributePath(context, enclosingEntity, entityPath);
    }

    public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
    {
      return config.IsValidAttributePath(context, enclosingEntity, entityPath);
    }
  }

  public class AttributePathConfigFromLegacy : EntityPathConfigFromLegacy, IAttributePathConfig
  {
    [NotNull]
    private readonly LegacyAttributePathConfig config;

    public AttributePathConfigFromLegacy([NotNull] LegacyAttributePathConfig config)
      : base(ToEntityPathConfig(config))
    {
      this.config = config;
    }

    /// <summary>
    /// Copies the step flags and path type; the association direction is Both only for Arbitrary
    /// paths and Normal for every other path type.
    /// </summary>
    private static LegacyEntityPathConfig ToEntityPathConfig(LegacyAttributePathConfig config)
    {
      return new LegacyEntityPathConfig
      {
        AllowAtMostOneStep = config.AllowAtMostOneStep,
        ForbidSteps = config.ForbidSteps,
        RequireSteps = config.RequireSteps,
        PathType = config.PathType,
        AssociationDirection = config.PathType == PathAssociationType.Arbitrary ? AssociationDirection.Both : AssociationDirection.Normal,
      };
    }

    public IEnumerable<System.Type> AllowedTypes => config.AllowedTypes;

    public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
    {
      // With an entity path, the base entity-path rules built from the legacy flags decide.
      if (entityPath != null)
      {
        return IsValidPath(context, enclosingEntity, entityPath);
      }

      // No entity path means the attribute comes straight from the context entity, which these
      // rules accept.
      return Result.Success();
    }
  }
}
