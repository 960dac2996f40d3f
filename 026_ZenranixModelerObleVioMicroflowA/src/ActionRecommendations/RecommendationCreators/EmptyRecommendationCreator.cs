/*
 * Handles activity types for which no recommendation is generated. Create ignores its arguments
 * and always returns an empty sequence. IsApplicableToRecommendedAction accepts any model whose
 * activity type is in a fixed set.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class EmptyRecommendationCreator : IRecommendationCreator
    {
        public IEnumerable<MicroflowRecommendation> Create(IMxObject mxObject, IReadOnlyList<Microflows.IVariable> scopeVariables, Microflows.IMicroflowObject origin)
        {
            return Enumerable.Empty<MicroflowRecommendation>();
        }

        //Typically: activities that have no corresponding editor component
        private readonly HashSet<ActivityType> applicableActivities = new HashSet<ActivityType>
        {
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
        /// <summary>
        /// Membership is a hash lookup on the model's activity type. A type missing from the set,
        /// such as a create-list action, is not handled by this creator.
        /// </summary>
        public bool IsApplicableToRecommendedAction(IMxObject recommendedAction)
        {
            return applicableActivities.Contains(recommendedAction.ActivityType);
        }
    }
}
