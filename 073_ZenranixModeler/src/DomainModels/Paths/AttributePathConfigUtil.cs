/*
 * Checks whether an attribute path fits a configuration and a context entity, and returns a Result
 * with a user-facing message on failure. The legacy overloads wrap a LegacyAttributePathConfig in
 * AttributePathConfigFromLegacy and pass it to CheckAttribute. With an entity path, CheckAttribute
 * validates that path from the context entity and then checks the attribute against the entity at
 * the path's end. Without one, a context entity is required and must own the attribute.
 * CheckAllowedTypes then compares the attribute's type with the allowed list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public static class AttributePathConfigUtil
  {
    /// <summary>
    /// Shown when an attribute without an entity path has no context entity to belong to.
    /// </summary>
    public const string NO_ENTITY_CONTEXT_ERROR_MESSAGE = "Move this widget into a data container, for example a data view or list view.";

    public static Result Check(this LegacyAttributePathConfig config, IHasContext context, AttributePath attributePath, IEntityContainer entityContainer)
    {
      // The container's entity serves as the context entity.
      return Check(config, context, attributePath, entityContainer.Apply(cw => cw.GetEntity()));
    }

    public static Result Check(this LegacyAttributePathConfig config, IHasContext context, AttributePath attributePath, [CanBeNull] IEntity contextEntity)
    {
      return new AttributePathConfigFromLegacy(config).CheckAttribute(context, attributePath, contextEntity);
    }

    public static Result CheckAttribute(this IAttributePathConfig config, IHasContext context, AttributePath attributePath, [CanBeNull] IEntity contextEntity)
    {
      if (attributePath.EntityPath != null)
      {
        // The wrapper lets the entity-path checker apply the config's IsValidAttributePath as its
        // path rule.
        var entityPathResult = CheckEntityPathWithConfig.Check(new AttributePathAsEntityPath(config), context, contextEntity, attributePath.EntityPath);
        // The attribute must belong to the entity at the end of the path, not to the context
        // entity.
        return entityPathResult.And(() => CheckAllowedTypes(context, attributePath, attributePath.EntityPath.EndPointId.Resolve(context), config.AllowedTypes));
      }
      else
      {
        // Entity may not need to be set, depending on the rules. But if it is set, we still have to check the AllowedTypes criterion.
        var optionalContextEntity = config.IsValidAttributePath(context, contextEntity, null);
        // The config's own rule runs first, and the null-entity check comes before
        // CheckAllowedTypes, which calls a method on the entity.
        return optionalContextEntity
          .And(() => Result.Conditional(contextEntity != null, NO_ENTITY_CONTEXT_ERROR_MESSAGE))
          .And(() => CheckAllowedTypes(context, attributePath, contextEntity, config.AllowedTypes));
      }
    }

    private static Result CheckAllowedTypes(IHasContext context, AttributePath attributePath, IEntity attributeEntity,
      IEnumerable<System.Type> attributeTypes)
    {
      var attribute = context.GetProject().Resolve(attributePath.AttributeId);
      // Attributes inherited from generalizations also count as belonging to the entity; one that
      // no longer exists is not among them and is named by its identifier.
      if (!attributeEntity.GetAttributes(true, true, true).Contains(attribute)) // NOTE generalizations!
      {
        return Result.Failure("{0} is not an attribute of {1}.", Description.TypeAndName((object)attribute ?? attributePath.AttributeId, false, true), Description.TypeAndName(attributeEntity, true, true));
      }

      // A null type list means any attribute type is allowed.
      if (attributeTypes != null)
      {
        // Materialized because the list is enumerated for Contains and again for the message.
        attributeTypes = attributeTypes.ToList();
        // Matches the exact runtime type of the attribute's type object, so a subclass of an
        // allowed type does not match.
        if (!attributeTypes.Contains(attribute.Type.GetType()))
        {
          return Result.Failure("Only attributes of type {0} are allowed here.", string.Join(", ", attributeTypes.Select(type => Description.Type(type))));
        }
      }

      return Result.Success();
    }
  }
}
