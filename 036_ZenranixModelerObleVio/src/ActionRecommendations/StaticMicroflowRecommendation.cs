/*
 * Inserts an object of type T without configuring it. ConfigureInsertedObject just returns the
 * constructor's flag, which defaults to true. Description and RecommendationGroup are get-only and
 * never assigned in this class, so they stay null.
 */
using System;
using Zenranix.Modeler.Microflows;
using Console = Zenranix.Modeler.Utility.Console;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class StaticMicroflowRecommendation<T> : MicroflowObjectRecommendation<T>
        where T : MicroflowObject
    {
        private readonly bool needsUserInput;

        public StaticMicroflowRecommendation(bool needsUserInput = true)
        {
            this.needsUserInput = needsUserInput;
        }

        public override string Description { get; }

        public override string RecommendationGroup { get; }

        protected override bool ConfigureInsertedObject(T insertedObject)
        {
            return needsUserInput;
        }
    }
}
