/*
 * Claims a fixed set of activity types and answers every request for them with an empty sequence,
 * so those recommended actions yield no microflow recommendations.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class EmptyRecommendationCreator : IRecommendationCreator
    {
        public IEnumerable<MicroflowRecommendation> Create(IMxObject mxObject, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Ignores all of its arguments, so the result is empty whatever the object, scope
            // variables or origin.
            return Enumerable.Empty<MicroflowRecommendation>();
        }

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            // The lookup uses only the object's ActivityType; none of the object's other data is
            // read.
            return this.applicableActivities.Contains(recommendedAction.ActivityType);
        }
        /// <summary>
        /// Membership here is the only test IsApplicableToRecommendedAction applies, so adding a
        /// type makes this creator claim that type and produce nothing for it.
        /// </summary>
        private readonly HashSet<ActivityType> applicableActivities = new HashSet<ActivityType>
        {
            ActivityType.AppServiceCallAction,
            ActivityType.BreakEvent,
            ActivityType.CastAction,
            ActivityType.ContinueEvent,
            ActivityType.DownloadFileAction,
            ActivityType.EndEvent,
            ActivityType.ErrorEvent,
            ActivityType.ExclusiveMerge,
            ActivityType.GenerateDocumentAction,
            ActivityType.ImportWithMappingAction,
            ActivityType.InheritanceSplit,
            ActivityType.RestCallAction,
            ActivityType.RollbackAction,
            ActivityType.StartEvent,
            ActivityType.WebServiceCallAction,
        };
    }
}
