/*
 * Stands for a whole group as one generic entry. Description and group both come from the
 * prototype's group, so a prototype in "Call microflow" yields an entry labeled "Call microflow"
 * unless a subclass overrides Description. The inserted object is left unconfigured.
 */
using System;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class FoldedMicroflowRecommendation<T> : MicroflowObjectRecommendation<T>
        where T : MicroflowObject
    {
        private readonly MicroflowObjectRecommendation recommendation;

        public FoldedMicroflowRecommendation(MicroflowObjectRecommendation<T> prototype)
        {
            this.recommendation = prototype;
        }


        public override String Description => this.RecommendationGroup;


        public override String RecommendationGroup => this.recommendation.RecommendationGroup;

        protected override Boolean ConfigureInsertedObject(T insertedObject)
        {
            // Always true, so Apply reports that the user must configure the object.
            return true;
        }

        /// <summary>
        /// Already generic, so folding again returns the same instance.
        /// </summary>
        public override MicroflowRecommendation MakeGeneric()
            => this;
    }
}
