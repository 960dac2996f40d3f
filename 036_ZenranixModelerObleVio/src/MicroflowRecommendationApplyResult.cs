/*
 * Describes the outcome of applying a recommendation: whether the user still has to configure
 * something, and which object that is. The object-created variant also exposes the created object,
 * the same instance given as the configurable object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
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

    public class ObjectCreatedRecommendationApplyResult : MicroflowRecommendationApplyResult
    {
        public IMicroflowObject CreatedMicroflowObject { get; }

        /// <summary>
        /// The created object doubles as the configurable object, which compiles only because
        /// IMicroflowObject converts to IConfigurableByUser.
        /// </summary>
        public ObjectCreatedRecommendationApplyResult(bool needsConfigurationByUser, IMicroflowObject createdMicroflowObject) :
            base(needsConfigurationByUser, createdMicroflowObject)
        {
            CreatedMicroflowObject = createdMicroflowObject;
        }
    }
}
