/*
 * Validates entity paths and builds trees from them. An entity path is a chain of
 * association/entity steps leading from an enclosing entity to an endpoint entity. BuildTree hands
 * a path configuration to a tree converter that starts at the entity's root path and marks the
 * selected path. Each check method returns a Result, and IsValidEntityPath and IsValidAssociation
 * chain several checks with And so that one Result covers the whole path. Most step-walking checks
 * resolve each step's association against the entity reached by the step before it, starting at
 * the enclosing entity. They therefore need the project context to resolve identifiers.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public static class EntityPathConfigUtil
    {
        /// <summary>
        /// Shared failure message, also returned by CheckRequireSteps. The string literal converts
        /// to a LocalizableString.
        /// </summary>
        public static readonly LocalizableString
            CHECK_REQUIRE_STEPS_ERROR_MESSAGE = "The path should contain at least one step.";

        public static Node BuildTree(this IEntityPathConfig config, IEntity entity, bool draggable,
            EntityPath selectedPath)
        {
            var converter = new AttributeAndEntityPathConfigToTree(config, draggable);
            // The walk starts from a path with no steps on the given entity. The selected path
            // tells the converter which node to mark.
            return converter.GetEntityNode(entity, new RootEntityPath(entity), selectedPath);
        }

        public static Node BuildTree(this IAttributePathConfig config, IEntity entity, bool draggable,
            AttributePath selectedPath)
        {
            // The attribute configuration is wrapped as an entity path configuration so that the
            // same converter handles both kinds. Only the entity part of the selected attribute
            // path is passed on, with default(EntityPath) as the fallback given to Apply.
            var converter = new AttributeAndEntityPathConfigToTree(new AttributePathAsEntityPath(config), draggable);
            return converter.GetEntityNode(entity, new RootEntityPath(entity),
                selectedPath.Apply(p => p.EntityPath, default(EntityPath)));
        }

        /// <summary>
        /// Checks whether all entities on the entity path are persistable, when that is required.
        /// </summary>
        public static Result CheckPersistability(IHasContext context, IEntity enclosingEntity, EntityPath entityPath,
            bool allPersistable)
        {
            // A null entity means nothing on the path broke the rule.
            IEntity faultyEntity = ValidatePersistability(context, enclosingEntity, entityPath, allPersistable);
            if (faultyEntity == null)
            {
                return Result.Success();
            }

            // The message is chosen by the requirement, and the offending entity's type and name
            // fill {0}.
            return Result.Failure(
                allPersistable
                    ? "The {0} cannot be used here, because it is not persistable."
                    : "The {0} cannot be used here, because it is persistable.",
                Description.TypeAndName(faultyEntity, true, true));
        }

        public static IEntity ValidatePersistability(IHasContext context, IEntity enclosingEntity, EntityPath entityPath,
            bool allPersistable)
        {
            // WhereNotNull drops step entities that do not resolve, so unresolvable identifiers
            // are not reported by this check.
            var entities = entityPath.GetEntities(context).WhereNotNull().ToList();
            // The enclosing entity joins the list only when the path has steps. A path with no
            // steps contributes just what GetEntities returns for it.
            if (entityPath.HasSteps)
            {
                entities.Add(enclosingEntity);
            }

            // When allPersistable is false, no entity is inspected and the method falls through to
            // return null.
            if (allPersistable)
            {
                if (!entities.All(e => e.Persistable))
                {
                    // Returns the first non-persistable entity in list order: path entities first,
                    // then the enclosing entity. For example, if the path reaches Customer and
                    // Customer is not persistable, Customer is returned even when the enclosing
                    // entity is also not persistable.
                    return entities.First(e => !e.Persistable);
                }
            }

            return null;
        }

        /*************************** Legacy functions below ***************************/
        /* Do not re-use these in new code. Replace gradually. Use the methods on       */
        /* `EntityPath` in combination with the new IEntityPathConfig classes instead.  */
        /**********************************************************************************/

        /// <summary>
        ///     Check whether the entity path satisfies its configuration requirements and whether the steps are valid with the
        ///     current project.
        /// </summary>
        public static Result Check(this LegacyEntityPathConfig config, IHasContext context,
            IEntity enclosingEntity, [CanBeNull] EntityPath entityPath)
        {
            // Wraps the old configuration in an adapter and lets its Check do the work.
            return new EntityPathConfigFromLegacy(config).Check(context, enclosingEntity, entityPath);
        }

        /// <summary>
        ///     Checks the step requirements, association types, persistability and expected entity of the entity path.
        /// </summary>
        /// <returns>Success, or Failure with a message that describes the problem as a string</returns>
        public static Result IsValidEntityPath(this LegacyEntityPathConfig config, IHasContext context,
            IEntity enclosingEntity, EntityPath entityPath)
        {
            // Checks run in order: forbidden steps, required steps, association types against
            // PathType, persistability of every entity, then the expected endpoint. The later
            // checks are passed as lambdas, so Result.And decides whether they run after an
            // earlier failure.
            return
                (config.ForbidSteps ? CheckForbidSteps(entityPath) : Result.Success())
                .And(() => config.RequireSteps ? CheckRequireSteps(entityPath) : Result.Success())
                .And(() => entityPath.CheckAssociationTypes(context, config.PathType, enclosingEntity))
                .And(() => CheckPersistability(context, enclosingEntity, entityPath, true))
                .And(() => config.ExpectedEntity != null &&
                           !config.ExpectedEntity.Equals(entityPath.EndPointId.Resolve<IEntity>(context))
                    ? Result.Failure("Widget expects entity of type {0}.", config.ExpectedEntity.FullName)
                    : Result.Success());
        }

        public static Result CheckRequireSteps(this EntityPath entityPath)
        {
            // A root path has no steps and fails. Any StepsEntityPath passes, since it always
            // holds at least one step.
            return entityPath.HasSteps
                ? Result.Success()
                : Result.Failure(CHECK_REQUIRE_STEPS_ERROR_MESSAGE);
        }

        public static Result CheckRefSetAttribute(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
        {
            // A path with no steps passes at once. Otherwise it counts the steps whose association
            // type is ReferenceSet. Each association is resolved with that step's own target
            // entity as the system-aware context. More than one such step fails.
            var atMostOneRefSet = !entityPath.HasSteps ||
                                  entityPath.Steps.Count(s =>
                                      s.AssociationId.ResolveSystemAware(context, s.EntityId.Resolve<IEntity>(context))
                                          .Type == AssociationType.ReferenceSet) <= 1;
            return
                (atMostOneRefSet
                    ? Result.Success()
                    : Result.Failure("The path may contain only one reference set."))
                .And(() =>
                {
                    // The second check walks from the enclosing entity and advances to each step's
                    // target entity. Every step except the last must not yield a list.
                    var entity = enclosingEntity;
                    foreach (var step in entityPath.Steps.SkipLast())
                    {
                        // An association that cannot be resolved gives DataType.Unknown instead of
                        // throwing.
                        var dataType =
                            step.AssociationId.ResolveSystemAware(context, entity)
                                ?.GetDataType(entity) ?? DataType.Unknown;
                        if (dataType.IsList)
                        {
                            return Result.Failure("Only the last step of the entity path can be a reference set.");
                        }

                        // The next step's association is resolved against this step's target
                        // entity.
                        entity = step.EntityId.Resolve<IEntity>(context);
                    }

                    return Result.Success();
                });
        }

        public static Result CheckLastStepForRefSet(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
        {
            // The last step's association is resolved and typed against the enclosing entity, not
            // against the entity reached by the previous step.
            var lastAssoc =
                entityPath.Steps.Last().AssociationId.ResolveSystemAware(context, enclosingEntity)
                    ?.GetDataType(enclosingEntity) ?? DataType.Unknown;
            // Only a single-object type fails. List and Unknown types both pass.
            if (lastAssoc.IsObject)
            {
                return Result.Failure("The last step of the entity path must be a reference set, not a reference.");
            }

            return Result.Success();
        }

        public static Result CheckForbidSteps(EntityPath entityPath)
        {
            // Success only for a path with no steps, such as a RootEntityPath.
            return entityPath.HasSteps
                ? Result.Failure("The path may not contain steps.")
                : Result.Success();
        }

        public static Result IsValidAssociation(this LegacyEntityPathConfig config, IHasContext context,
            EntityPath entityPath, IAssociation association)
        {
            // Association rules are judged against the entity at the end of the path.
            var entity = entityPath.EndPointId.Resolve<IEntity>(context);
            return
                Result.CheckIf(config.AllowAtMostOneStep,
                        () => CheckForbidMoreThanOneStep(entityPath))
                    .And(() => Result
                        .CheckIf(
                            config.AssociationDirection == AssociationDirection.Normal &&
                            !entity.IsSpecializationOf(association.Parent) && association.Owner != AssociationOwner.Both,
                            () => EntityDoesNotHaveAssociation(association, entity)))
                    .And(() => Result
                        .CheckIf(
                            config.AssociationDirection == AssociationDirection.Reversed &&
                            (!entity.IsSpecializationOf(association.ChildEntity) ||
                             association.Owner != default(AssociationOwner)),
                            () => EntityDoesNotHaveAssociation(association, entity)));
        }

        public static Result CheckForbidMoreThanOneStep(this EntityPath entityPath)
        {
            // Fails as soon as the path has any step at all.
            return entityPath.HasSteps
                ? Result.Failure("The path should contain at most one step.")
                : Result.Success();
        }

        public static Result EntityDoesNotHaveAssociation(IAssociation association, IEntity entity)
        {
            // Builds a message naming the entity and the association it does not carry.
            return Result.Failure("{0} has no {1}.",
                Description.TypeAndName(entity, false, true),
                Description.TypeAndName(association, true, true));
        }

        public static Result CheckIsSpecialization(IEntity entity, IEntity expectedEntity)
        {
            // Passes for the expected entity and for any of its specializations.
            return Result.Conditional(
                entity.IsSpecializationOf(expectedEntity),
                Localizations.I18n("Widget expects entity of type {0}.", expectedEntity.FullName));
        }

        public static Result CheckSingleObject(IHasContext context, EntityPath path, IAssociation association)
        {
            var entity = path.EndPointId.Resolve<IEntity>(context);

            // The association's data type is evaluated relative to the path's endpoint entity.
            return Result.Conditional(association.GetDataType(entity).IsObject,
                $"Following association '{association.Name}' from entity '{entity.Identifier}' does not result in a single object.");
        }

        public static Result CheckResultsInMultipleObjects(IHasContext context, IEntity startingEntity, EntityPath path)
        {
            var entity = startingEntity;
            // Walks the steps from startingEntity and succeeds at the first step whose association
            // yields a list. For steps Order→Customer (single) then Customer→Addresses (list), the
            // second step succeeds.
            foreach (var step in path.Steps)
            {
                if (step.AssociationId.ResolveSystemAware(context, entity).GetDataType(entity).IsList)
                {
                    return Result.Success();
                }

                entity = step.EntityId.Resolve<IEntity>(context);
            }

            // Reached when no step yields a list, which includes every path without steps.
            return Result.Failure("The entity path must result in a list.");
        }
    }
}
