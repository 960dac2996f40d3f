/*
 * Checks and builds the 'Constrained by' paths of selector widgets. These are reference-set paths
 * from the data view's entity to the selector's entity. CheckConstrainedByPaths resolves both
 * entities through FindObjects, then runs CheckConstrainingPath on each stored path and adds one
 * error at the selector for each failure. GetConstrainingPaths lists the candidate paths to offer:
 * two-step paths first, then three-step ones, each group sorted.
 */
namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.DomainModels.Paths;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Collections;
    using Zenranix.Modeler.WebUI.Forms.Common;
    using Zenranix.Modeler.WebUI.Forms.Elements;
    using Zenranix.Modeler.WebUI.Forms.Widgets;
    using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;

    public static class ConstraintsManagerHelperFactoryUtil
    {
        public static IEnumerable<EntityPath> GetConstrainedByWithContext(this ISelectorWidget selector)
        {
            // The selectors (SelectorBase, the one ISelectorWidget) hold the 'Constrained by' paths.
            return ((SelectorBase)selector).ConstrainedBy;
        }

        public static void CheckConstrainedByPaths(ISelectorWidget selector, IProblems problems)
        {
            // With no paths there is nothing to check, and the entity lookup is skipped.
            if (!selector.GetConstrainedByWithContext().Any())
            {
                return;
            }

            IEntity dataViewObject, selectorObject;
            var reason = "";

            // Paths are checked only when both the data view entity and the selector entity
            // resolve.
            if (FindObjects(selector, out dataViewObject, out selectorObject, ref reason))
            {
                foreach (var path in selector.GetConstrainedByWithContext())
                {
                    var result = CheckConstrainingPath(selector, path, dataViewObject, selectorObject);

                    if (!result.Successful)
                    {
                        // For example, an empty message gives "...property. Please reselect...",
                        // and a message "X" gives "...property: X Please reselect...".
                        var reasonPostfix = result.ErrorMessage == "" ? "." : ": " + result.ErrorMessage;
                        problems.LegacyAddError("Invalid path selected for the 'Constrained by' property{0} Please reselect the path(s) for this widget.", reasonPostfix).At(selector);
                    }
                }
            }
        }

        /// <summary>
        /// The paths follow reference sets (AllowedAssociationType.ReferenceSet, PathAssociationType.RefSet) in
        /// either direction (AssociationDirection.Both: a reference set reaches many objects from both of its ends).
        /// A valid path must pass the general reference-set check, start from an association on the
        /// data view entity, and visit no entity twice.
        /// </summary>
        private static Result CheckConstrainingPath(ISelectorWidget selector, EntityPath path, IEntity dataViewEntity, IEntity selectorEntity)
        {
            // The general reference-set check comes first. When it fails, its result, message
            // included, is returned unchanged.
            var checkResult = EntityPathConfigUtil.Check(new LegacyEntityPathConfig() { AssociationDirection = AssociationDirection.Both, ExpectedEntity = selectorEntity, PathType = PathAssociationType.RefSet }, selector, dataViewEntity, path);

            if (!checkResult.Successful)
            {
                return checkResult;
            }

            // The first step's association must be one of the data view entity's reference sets,
            // in either direction.
            var associationFromDataView = dataViewEntity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.ReferenceSet).Contains(path.Steps[0].AssociationId.ApplyResolve(selector));

            if (!associationFromDataView)
            {
                // An empty message makes the caller end the error sentence with a period.
                return Result.Failure("");
            }

            // Both ends are seeded, so an intermediate step that lands on either of them, or on a
            // specialization of them, fails.
            var encounteredEntities = new List<IEntity> { dataViewEntity, selectorEntity };

            // The last step is not examined; only intermediate entities are. For a three-step
            // path, steps 0 and 1 are checked.
            for (int i = 0; i < path.Steps.Count - 1; i++)
            {
                var entityOnPath = path.Steps[i].EntityId.Resolve(selector);

                // The step fails when its entity is a specialization of any entity already listed,
                // which covers revisiting the same entity.
                if (encounteredEntities.Exists(entityOnPath.IsSpecializationOf))
                {
                    return Result.Failure("");
                }

                encounteredEntities.Add(entityOnPath);
            }

            return Result.Success();
        }

        /// <summary>
        /// For each reference set of the data view entity, take its other end E, skipping null ends
        /// and ends that specialize either endpoint. A two-step path is added when E specializes
        /// the far end of a reference set on the selector entity. A three-step path is added when a
        /// reference set from E reaches E2, which is not a specialization of the data view entity,
        /// E or the selector entity, and E2 specializes such a far end.
        /// </summary>
        public static List<EntityPath> GetConstrainingPaths(IEntity dataViewObj, IEntity selectorObj)
        {
            var pathBetweenDataViewAndSelector = new List<EntityPath>();
            var pathBetweenDataViewAndSelectorGeneralizedSelector = new List<EntityPath>();

            foreach (var selectorAsParent in dataViewObj.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.ReferenceSet))
            {
                var entity = selectorAsParent.OtherSide(dataViewObj);

                if (entity == null || entity.IsSpecializationOf(dataViewObj) || entity.IsSpecializationOf(selectorObj))
                {
                    continue;
                }

                foreach (var generalizedSelectorAsChild in selectorObj.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.ReferenceSet))
                {
                    var otherSideOfGeneralizedSelector = generalizedSelectorAsChild.OtherSide(selectorObj);

                    if (otherSideOfGeneralizedSelector != null && entity.IsSpecializationOf(otherSideOfGeneralizedSelector))
                    {
                        var entityPath = new StepsEntityPath(new EntityPathStep(selectorAsParent.Identifier, entity.Identifier), new EntityPathStep(generalizedSelectorAsChild.Identifier, selectorObj.Identifier));
                        pathBetweenDataViewAndSelector.Add(entityPath);
                    }
                }

                foreach (var generalizedSelectorAsParent in entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.ReferenceSet))
                {
                    var entity2 = generalizedSelectorAsParent.OtherSide(entity);

                    if (entity2 == null || entity2.IsSpecializationOf(dataViewObj) || entity2.IsSpecializationOf(entity) || entity2.IsSpecializationOf(selectorObj))
                    {
                        continue;
                    }

                    foreach (var generalizedSelectorAsChild in selectorObj.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.ReferenceSet))
                    {
                        var entity3 = generalizedSelectorAsChild.OtherSide(selectorObj);

                        if (entity3 != null && entity2.IsSpecializationOf(entity3))
                        {
                            var entityPath = new StepsEntityPath(new EntityPathStep(selectorAsParent.Identifier, entity.Identifier), new EntityPathStep(generalizedSelectorAsParent.Identifier, entity2.Identifier), new EntityPathStep(generalizedSelectorAsChild.Identifier, selectorObj.Identifier));
                            pathBetweenDataViewAndSelectorGeneralizedSelector.Add(entityPath);
                        }
                    }
                }
            }

            // Each group is sorted on its own, and the two-step paths are placed first, so shorter
            // paths lead the result.
            pathBetweenDataViewAndSelector.Sort();
            pathBetweenDataViewAndSelectorGeneralizedSelector.Sort();

            var constrainingPaths = new List<EntityPath>(pathBetweenDataViewAndSelector);
            constrainingPaths.AddRange(pathBetweenDataViewAndSelectorGeneralizedSelector);

            return constrainingPaths;
        }

        public static bool FindObjects(ISelectorWidget selector, out IEntity dataViewObject, out IEntity selectorObject, ref string reason)
        {
            // check if the entity selected for the data view container is valid and present
            dataViewObject = selector.FindEnclosingEntity();
            // selectorObject is assigned before the early returns, so it is null whenever false is
            // returned.
            selectorObject = null;

            if (dataViewObject == null)
            {
                // On failure, reason receives a message and dataViewObject may still be set.
                reason = "Make sure that the data view refers to a valid entity.";
                return false;
            }

            Result<IEntity> result = selector.GetSelectorEntity();
            if (!result.Successful)
            {
                reason = result.ErrorMessage;
                return false;
            }

            selectorObject = result.Value;
            return true;
        }
    }
}
