/*
 * Collects the rules for entity path configs and the entry points that use them. BuildTree starts
 * the lazy selection tree for either kind of config. A LegacyEntityPathConfig is applied through
 * IsValidAssociation, run for each step against the path before it, and IsValidEntityPath, run
 * once on the whole path; Check routes a legacy config through the adapter and
 * CheckEntityPathWithConfig so both happen in that order. The smaller checks return a Result with
 * a user-facing message and can be reused by other configs.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.DomainModels.Paths
{
	public static class EntityPathConfigUtil
	{
		public const string CHECK_REQUIRE_STEPS_ERROR_MESSAGE = "The path should contain at least one step.";

		public static Node BuildTree(this IEntityPathConfig config, IEntity entity, bool draggable, EntityPath selectedPath)
		{
			return new AttributeAndEntityPathConfigToTree(config, draggable)
				.GetEntityNode(entity, new RootEntityPath(entity), selectedPath);
		}

		/// <summary>
		/// The attribute config is wrapped so the same entity tree builder serves it, and the
		/// selected attribute path is mapped to its entity path for the builder.
		/// </summary>
		public static Node BuildTree(this IAttributePathConfig config, IEntity entity, bool draggable, AttributePath selectedPath)
		{
			AttributeAndEntityPathConfigToTree builder =
				new AttributeAndEntityPathConfigToTree(new AttributePathAsEntityPath(config), draggable);
			return builder.GetEntityNode(entity, new RootEntityPath(entity), selectedPath.Apply(p => p.EntityPath));
		}

		public static Result CheckPersistability(Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, EntityPath entityPath, bool allPersistable)
		{
			IEntity violator = ValidatePersistability(context, enclosingEntity, entityPath, allPersistable);
			if (violator is null) {
				return Result.Success();
			}
			// The flag picks the wording; the offending entity's type and name fill the
			// placeholder.
			return Result.Failure(allPersistable
				? "The {0} cannot be used here, because it is not persistable."
				: "The {0} cannot be used here, because it is persistable.", violator.TypeAndName(true, true));
		}

		public static IEntity ValidatePersistability(Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, EntityPath entityPath,
			bool allPersistable)
		{
			// Entities along the path that cannot be resolved are dropped; the enclosing entity is
			// added only when the path has steps.
			var entities = entityPath.GetEntities(context).WhereNotNull().ToList();
			if (entityPath.HasSteps) {
				entities.Add(enclosingEntity);
			}

			// With allPersistable false nothing is tested and null is returned; otherwise the
			// first non-persistable entity is returned, so for [A persistable, B not, C not] the
			// result is B.
			if (allPersistable) {
				if (!entities.All(e => e.Persistable)) {
					return entities.First(e => !e.Persistable);
				}
			}

			return null;
		}

		public static Result Check(this LegacyEntityPathConfig config, Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, [CanBeNull] EntityPath entityPath)
        {
            // Going through the adapter and CheckEntityPathWithConfig applies the per-step
            // association rules before IsValidEntityPath.
            return new EntityPathConfigFromLegacy(config).Check(context, enclosingEntity, entityPath);
        }

		public static Result IsValidEntityPath(this LegacyEntityPathConfig config, Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
		{
			// Each rule is wrapped in a delegate; a flag that is off makes its rule a plain
			// success.
			Func<Result> func1 = () => config.ForbidSteps ? CheckForbidSteps(entityPath) : Result.Success();
			Func<Result> func2 = () => config.RequireSteps ? CheckRequireSteps(entityPath) : Result.Success();
			Func<Result> func3 = () => entityPath.CheckAssociationTypes(context, config.PathType);
			Func<Result> func4 =
				() => CheckPersistability(context, enclosingEntity, entityPath, allPersistable: true);
			// The expected entity must equal the resolved end point by Equals, so a specialization
			// of it fails here, unlike in CheckIsSpecialization.
			Func<Result> func5 =
				() => ((config.ExpectedEntity != null && !config.ExpectedEntity.Equals(Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(entityPath.EndPointId, context))) ? Result.Failure("Widget expects entity of type {0}.", config.ExpectedEntity.FullName) : Result.Success());

			// The first rule is invoked directly and the rest are handed to And in the order
			// forbid steps, require steps, association types, persistability, expected entity.
			return func1.Invoke().And(func2).And(func3).And(func4).And(func5);
		}

		public static Result CheckRequireSteps(EntityPath entityPath)
		{
			return entityPath.HasSteps ? Result.Success() : Result.Failure(EntityPathConfigUtil.CHECK_REQUIRE_STEPS_ERROR_MESSAGE);
		}

		public static Result CheckForbidSteps(EntityPath entityPath)
		{
			return entityPath.HasSteps ? Result.Failure("The path may not contain steps.") : Result.Success();
		}

		public static Result IsValidAssociation(this LegacyEntityPathConfig config, Zenranix.Modeler.Projects.IHasContext context, EntityPath entityPath, IAssociation association)
		{
			// The path given is the one before the association is added, so failing when it
			// already has steps lets at most one association be added.
			Func<Result> func1 = () => Result.CheckIf(config.AllowAtMostOneStep, () => CheckForbidMoreThanOneStep(entityPath));
			// The end entity is resolved once, before any of the delegates run, and is shared by
			// the direction checks.
			IEntity entity = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(entityPath.EndPointId, context);
			// For Normal direction the association is rejected when the end entity is not a
			// specialization of its Parent, unless its owner is Both.
			Func<Result> func2 = () => Result.CheckIf(config.AssociationDirection == AssociationDirection.Normal && !entity.IsSpecializationOf(association.Parent) && association.Owner != AssociationOwner.Both, () => EntityDoesNotHaveAssociation(association, entity));
			// For Reversed direction the association is rejected when the end entity is not a
			// specialization of its ChildEntity or its owner is not Default.
			Func<Result> func3 = () => Result.CheckIf(config.AssociationDirection == AssociationDirection.Reversed && (!entity.IsSpecializationOf(association.ChildEntity) || association.Owner != AssociationOwner.Default), () => EntityDoesNotHaveAssociation(association, entity));
			return func1.Invoke().And(func2).And(func3);
		}

		public static Result CheckForbidMoreThanOneStep(EntityPath entityPath)
		{
			return entityPath.HasSteps ? Result.Failure("The path should contain at most one step.") : Result.Success();
		}

		public static Result EntityDoesNotHaveAssociation(IAssociation association, IEntity entity)
		{
			return Result.Failure("{0} has no {1}.", entity.TypeAndName(false, true), association.TypeAndName(true, true));
		}

		public static Result CheckIsSpecialization(IEntity entity, IEntity expectedEntity)
		{
			return Result.Conditional(entity.IsSpecializationOf(expectedEntity), string.Format("Widget expects entity of type {0}.", expectedEntity.FullName));
		}

		public static Result CheckSingleObject(Zenranix.Modeler.Projects.IHasContext context, EntityPath path, IAssociation association)
		{
			IEntity entity = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(path.EndPointId, context);
			return Result.Conditional(association.GetDataType(entity).IsObject, string.Format("Following association '{0}' from entity '{1}' does not result in a single object.", association.Name, entity.Identifier));
		}

		/// <summary>
		/// Succeeds as soon as one step's association gives a list from the entity reached so far;
		/// for steps reference then reference set it succeeds on the second step, and a path with
		/// no steps always fails.
		/// </summary>
		public static Result CheckResultsInMultipleObjects(Zenranix.Modeler.Projects.IHasContext context, IEntity startingEntity, EntityPath path)
		{
			IEntity current = startingEntity;
			foreach (EntityPathStep step in path.Steps) {
				IAssociation association = Zenranix.Modeler.Common.IdentifierUtil.ResolveSystemAware(step.AssociationId, context, current);
				if (association.GetDataType(current).IsList) {
					return Result.Success();
				}
				// The next entity comes from the step's own entity identifier, not from the
				// association's other side.
				current = Zenranix.Modeler.Common.IdentifierUtil.Resolve<IEntity>(step.EntityId, context);
			}

			return Result.Failure("The entity path must result in a list.");
		}
	}
}
