/*
 * Wraps a prototype recommendation as its group's generic entry. Its label and group both equal
 * the prototype's group, and insertion configures nothing but asks for user input. Folding it
 * again returns the same instance.
 */
namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class FoldedMicroflowRecommendation<T> : MicroflowObjectRecommendation<T> where T : Microflows.MicroflowObject
    {
        private readonly MicroflowObjectRecommendation recommendation;

        public FoldedMicroflowRecommendation(MicroflowObjectRecommendation<T> prototype)
        {
            recommendation = prototype;
        }

        public override string Description => RecommendationGroup;

        public override string RecommendationGroup => recommendation.RecommendationGroup;

        protected override bool ConfigureInsertedObject(T insertedObject)
        {
            return true;
        }

        public override MicroflowRecommendation MakeGeneric()
        {
            return this;
        }
    }
}
