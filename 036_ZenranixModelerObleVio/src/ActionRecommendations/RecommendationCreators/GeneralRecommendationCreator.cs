/*
 * Maps each supported activity type to a factory that builds one recommendation from the
 * recommended action. Applicability is whether the mapping holds the type. Callers must check
 * IsApplicableToRecommendedAction before calling Create, because Create indexes the dictionary
 * directly.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class GeneralRecommendationCreator : IRecommendationCreator
    {
        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Yields exactly one recommendation and does not use the scope variables or origin.
            // For an unmapped activity type the dictionary indexer throws KeyNotFoundException.
            return new[] { this.activityTypeRecommendationMapping[recommendedAction.ActivityType](recommendedAction) };
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            return this.activityTypeRecommendationMapping.ContainsKey(recommendedAction.ActivityType);
        }

        /// <summary>
        /// Most factories ignore the model. The LogMessage and ShowMessage entries cast it to their
        /// own model class, so for those types the object passed in must be of that class, or the
        /// cast throws InvalidCastException.
        /// </summary>
        private readonly Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>> activityTypeRecommendationMapping = new Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>>
        {
            { ActivityType.CreateListAction, _ => new CreateListActionRecommendation() },
            { ActivityType.CreateObjectAction, _ => new CreateChangeActionRecommendation() },
            { ActivityType.RetrieveAction, _ => new RetrieveActionRecommendation() },
            { ActivityType.LogMessageAction, model => new LogMessageActionRecommendation((LogMessageActionModel)model) },
            { ActivityType.ExportWithMappingAction, _ => new ExportActionRecommendation() },
            { ActivityType.CloseFormAction, _ => new CloseFormActionRecommendation() },
            { ActivityType.ShowMessageAction, model => new ShowMessageActionRecommendation((ShowMessageActionModel)model) },
            { ActivityType.ShowHomePageAction, _ => new ShowHomePageActionRecommendation() },
            { ActivityType.ShowPageAction, _ => new ShowPageActionRecommendation() },
        };
    }
}
