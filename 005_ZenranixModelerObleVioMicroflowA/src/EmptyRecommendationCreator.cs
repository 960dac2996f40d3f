/*
 * Claims a fixed set of activity types, such as start, end, merge, error and service-call
 * activities, and returns no recommendations for any of them. A caller that first checks
 * IsApplicableToRecommendedAction and then calls Create gets an empty sequence for these types.
 * They are therefore matched by a creator but produce nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class EmptyRecommendationCreator : IRecommendationCreator
    {
        public IEnumerable<MicroflowRecommendation> Create(IMxObject mxObject, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return Enumerable.Empty<MicroflowRecommendation>();
        }

        /// <summary>
        /// Membership in this set is the whole applicability test, so adding a type here makes
        /// Create's empty result apply to that type.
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

        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            return applicableActivities.Contains(recommendedAction.ActivityType);
        }
    }
}
