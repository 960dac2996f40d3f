/*
 * Turns a recommended action into exactly one recommendation by looking up a factory keyed on its
 * activity type. IsApplicableToRecommendedAction and Create read the same dictionary. Create
 * indexes the dictionary directly and throws KeyNotFoundException for an unmapped type, so a
 * caller must check applicability first.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class GeneralRecommendationCreator : IRecommendationCreator
    {
        public IEnumerable<MicroflowRecommendation> Create(IMxObject recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            Func<IMxObject, MicroflowRecommendation> func = activityTypeRecommendationMapping[recommendedAction.ActivityType];
            // Wraps the single factory result in a one-element array to fit the sequence return
            // type.
            return new[] {func(recommendedAction)};
        }

        /// <summary>
        /// Most factories ignore their argument. The log-message and show-message entries cast it
        /// to their model class, so an object of those activity types that is not that class throws
        /// InvalidCastException.
        /// </summary>
        private readonly Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>> activityTypeRecommendationMapping
            = new Dictionary<ActivityType, Func<IMxObject, MicroflowRecommendation>>
            {
                {ActivityType.CreateListAction, (IMxObject mxObject) => new CreateListActionRecommendation()},
                {ActivityType.CreateObjectAction, (IMxObject mxObject) => new CreateChangeActionRecommendation()},
                {ActivityType.RetrieveAction, (IMxObject mxObject) => new RetrieveActionRecommendation()},
                {ActivityType.LogMessageAction, (IMxObject mxObject) => new LogMessageActionRecommendation((LogMessageActionModel) mxObject)},
                {ActivityType.ExportWithMappingAction, (IMxObject mxObject) => new ExportActionRecommendation()},
                {ActivityType.CloseFormAction, (IMxObject mxObject) => new CloseFormActionRecommendation()},
                {ActivityType.ShowMessageAction, (IMxObject mxObject) => new ShowMessageActionRecommendation((ShowMessageActionModel)mxObject)},
                {ActivityType.ShowHomePageAction, (IMxObject mxObject) => new ShowHomePageActionRecommendation()},
                {ActivityType.ShowPageAction, (IMxObject mxObject) => new ShowPageActionRecommendation()},
            }; 
        
        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            // This uses the same key set that Create indexes, so a true result here means Create's
            // lookup will succeed.
            return activityTypeRecommendationMapping.ContainsKey(recommendedAction.ActivityType);
        }
    }
}
