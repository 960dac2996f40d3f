/*
 * Recommends inserting a microflow object of type T with no setup of its own.
 * ConfigureInsertedObject just returns the needsUserInput flag, which defaults to true.
 */
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class StaticMicroflowRecommendation<T> : MicroflowObjectRecommendation<T> where T : MicroflowObject
    {
        private readonly bool needsUserInput;

        public StaticMicroflowRecommendation(bool needsUserInput = true)
        {
            this.needsUserInput = needsUserInput;
        }

        /// <summary>
        /// Neither get-only property is assigned by the constructor, so both return null.
        /// </summary>
        public override string Description { get; }
        public override string RecommendationGroup { get; }

        protected override bool ConfigureInsertedObject(T insertedObject)
        {
            return needsUserInput;
        }
    }
}
