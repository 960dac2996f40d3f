/*
 * Holds the result of applying a recommendation: whether the user still has to configure
 * something, and the object to configure. The two subclasses cover a sequence flow whose case was
 * assigned and a newly created microflow object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public abstract class MicroflowRecommendationApplyResult
    {
        public MicroflowRecommendationApplyResult(bool needsConfigurationByUser, IConfigurableByUser configurableObject)
        {
            NeedsUserInput = needsConfigurationByUser;
            ConfigurableObject = configurableObject;
        }

        public bool NeedsUserInput { get; }
        public IConfigurableByUser ConfigurableObject { get; }
    }

    public class FlowCaseAssignedRecommendationApplyResult : MicroflowRecommendationApplyResult
    {
        public FlowCaseAssignedRecommendationApplyResult(bool needsConfigurationByUser, SequenceFlow sequenceFlow)
            : base(needsConfigurationByUser, sequenceFlow) { }
    }
    
    public class ObjectCreatedRecommendationApplyResult : MicroflowRecommendationApplyResult
    {
        public IMicroflowObject CreatedMicroflowObject { get; }

        /// <summary>
        /// The created object is cast to IConfigurableByUser; an object that does not implement it
        /// throws InvalidCastException here.
        /// </summary>
        public ObjectCreatedRecommendationApplyResult(bool needsConfigurationByUser, IMicroflowObject createdMicroflowObject)
            : base(needsConfigurationByUser, (IConfigurableByUser)createdMicroflowObject)
        {
            CreatedMicroflowObject = createdMicroflowObject;
        }
    }
}
