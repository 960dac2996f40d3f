/*
 * Creates exactly one recommendation for each activity type that needs no scope analysis, using a
 * factory looked up by activity type. IsApplicableToRecommendedAction reports whether a factory
 * exists. Create invokes that factory on the model and wraps the result in a one-element array.
 * Most factories ignore the model; the log-message and show-message factories cast it so its
 * settings reach the recommendation.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class GeneralRecommendationCreator : IRecommendationCreator
    {
        #region Dictionary
        /// <summary>
        /// Each factory runs on every Create call, so a new recommendation instance is produced
        /// each time. The create-object entry builds a CreateChangeActionRecommendation.
        /// </summary>
        private readonly Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>>
            activityTypeRecommendationMapping =
                new Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>>
                {
                    {
                        ActivityType.CreateListAction, _ =>
                        {
                            return new CreateListActionRecommendation();
                        }
                    },
                    {
                        ActivityType.CreateObjectAction, _ =>
                        {
                            return new CreateChangeActionRecommendation();
                        }
                    },
                    {
                        ActivityType.RetrieveAction, _ =>
                        {
                            return new RetrieveActionRecommendation();
                        }
                    },
                    {
                        ActivityType.LogMessageAction,  model =>
                        {
                            // The cast throws if a model carrying the log-message activity type is
                            // not a LogMessageActionModel.
                            return new LogMessageActionRecommendation((LogMessageActionModel)model);
                        }
                    },
                    {
                        ActivityType.ExportWithMappingAction, _ =>
                        {
                            return new ExportActionRecommendation();
                        }
                    },
                    {
                        ActivityType.CloseFormAction, _ =>
                        {
                            return new CloseFormActionRecommendation();
                        }
                    },
                    {
                        ActivityType.ShowMessageAction, model =>
                        {
                            return new ShowMessageActionRecommendation((ShowMessageActionModel)model);
                        }
                    },
                    {
                        ActivityType.ShowHomePageAction, _ =>
                        {
                            return new ShowHomePageActionRecommendation();
                        }
                    },
                    {
                        ActivityType.ShowPageAction, _ =>
                        {
                            return new ShowPageActionRecommendation();
                        }
                    }
        };
        #endregion
        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The indexer throws KeyNotFoundException for an unmapped activity type, so this
            // relies on the applicability check having passed. Scope variables and origin are not
            // used.
            var mapFunction = activityTypeRecommendationMapping[recommendedAction.ActivityType];
            return new [] { mapFunction(recommendedAction) };
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            // Applicability depends only on the activity type, not on the model's runtime type
            // that the two casting factories need.
            return activityTypeRecommendationMapping.ContainsKey(recommendedAction.ActivityType);
        }

    }

}
