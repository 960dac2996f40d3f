/*
 * Validates attribute paths, driven either by a legacy property bag or by an IAttributePathConfig.
 * Legacy settings are copied into an entity path config, with association direction ANY only for
 * arbitrary path types and FORWARD otherwise. CheckAttribute checks the entity path part through
 * an adapter that sends entity path validation to the attribute rule. It then confirms that the
 * attribute belongs to the entity at the path's end and has an allowed type. Without a path, a
 * context entity must be present and is used instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
	/// <summary>
	/// Adapter that lets an attribute path config serve where an entity path config is expected.
	/// IsValidPath forwards to IsValidAttributePath, so the attribute-specific rule governs the
	/// path check.
	/// </summary>
	internal class AttributePathAsEntityPath : IEntityPathConfig, IAttributePathConfig {
		private readonly IAttributePathConfig config;

		public AttributePathAsEntityPath(IAttributePathConfig config) {
			this.config = config;
		}

		public IEnumerable<Type> AllowedTypes => config.AllowedTypes;

		public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association) => config.IsValidAssociation(context, path, association);

		public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath) => IsValidAttributePath(context, enclosingEntity, entityPath);

		public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath) => config.IsValidAttributePath(context, enclosingEntity, entityPath);
	}

	public class AttributePathConfigFromLegacy : EntityPathConfigFromLegacy, IAttributePathConfig
	{
		private readonly LegacyAttributePathConfig config;

		public AttributePathConfigFromLegacy(LegacyAttributePathConfig config)
			: base(ToEntityPathConfig(config))
		{
			this.config = config;
		}

		/// <summary>
		/// The step flags and path type map one-to-one. Only the association direction is derived,
		/// from PathType.
		/// </summary>
		private static LegacyEntityPathConfig ToEntityPathConfig(LegacyAttributePathConfig config)
		{
			return new LegacyEntityPathConfig {
				AllowAtMostOneStep = config.AllowAtMostOneStep,
				ForbidSteps = config.ForbidSteps,
				RequireSteps = config.RequireSteps,
				PathType = config.PathType,
				AssociationDirection = config.PathType == PathAssociationType.Arbitrary ? AssociationDirection.ANY : AssociationDirection.FORWARD
			};
		}

		public IEnumerable<Type> AllowedTypes    => config.AllowedTypes;

		public Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
		{
			// A null path is accepted here. CheckAttribute separately demands a context entity in
			// that case.
			if (entityPath != null)
			{
				return IsValidPath(context, enclosingEntity, entityPath);
			}
			return Result.Success();
		}
	}
	
	public static class AttributePathConfigUtil
	{
		public static readonly LocalizableString NO_ENTITY_CONTEXT_ERROR_MESSAGE = "Move this widget into a data container, for example a data view or list view.";

		public static Result Check(this LegacyAttributePathConfig config, IHasContext context, AttributePath attributePath, IEntityContainer entityContainer)
		{
			// Takes the entity from the container through Apply and delegates to the entity
			// overload.
			return Check(config, context, attributePath, entityContainer.Apply(cw => cw.GetEntity()));
		}

		public static Result Check(this LegacyAttributePathConfig config, IHasContext context, AttributePath attributePath, [CanBeNull] IEntity contextEntity)
		{
			return CheckAttribute(new AttributePathConfigFromLegacy(config), context, attributePath, contextEntity);
		}
		
		public static Result CheckAttribute(this IAttributePathConfig config, IHasContext context, AttributePath attributePath, [CanBeNull] IEntity contextEntity) {
			if (attributePath.EntityPath != null) {
				// The membership and type check is passed as a delegate, chained after the path
				// check, and tests the entity resolved at the path's end point.
				return CheckEntityPathWithConfig.Check(new AttributePathAsEntityPath(config), context, contextEntity, attributePath.EntityPath).And(() => CheckAllowedTypes(context, attributePath, attributePath.EntityPath.EndPointId.Resolve(context), config.AllowedTypes));
			}
			// Without an entity path, the chain is: the config rule with a null path, then a
			// required context entity, then the membership and type check against that entity.
			return config.IsValidAttributePath(context, contextEntity, null).And(() => Result.Conditional(contextEntity != null, NO_ENTITY_CONTEXT_ERROR_MESSAGE)).And(() => CheckAllowedTypes(context, attributePath, contextEntity, config.AllowedTypes));
		}

		private static Result CheckAllowedTypes(IHasContext context, AttributePath attributePath, IEntity attributeEntity, IEnumerable<Type> attributeTypes)
		{
			// Resolves the attribute from the project by identifier before testing membership in
			// the entity's attributes.
			var attribute = context.GetProject().Resolve<IAttr>(attributePath.AttributeId);
			if (!attributeEntity.GetAttributes().Contains(attribute))
			{
				return Result.Failure("{0} is not an attribute of {1}.", Description.TypeAndName(attribute, false, true), Description.TypeAndName(attributeEntity, true, true));
			}
			if (attributeTypes != null)
			{
				// Materialises the sequence once, because both Contains and the error message's
				// Select enumerate it.
				attributeTypes = attributeTypes.ToList();
				// Compares the exact runtime type of the attribute's type object, so a subclass of
				// an allowed type does not match. Null AllowedTypes skips this check.
				if (!attributeTypes.Contains(attribute.Type.GetType()))
				{
					return Result.Failure("Only attributes of type {0} are allowed here.", string.Join(", ", attributeTypes.Select(Description.Type)));
				}
			}
			return Result.Success();
		}
	}
}
