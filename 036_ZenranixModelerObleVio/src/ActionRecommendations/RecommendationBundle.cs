/*
 * Pairs a recommendation with the suggestion item it came from, plus static and folded flags that
 * are false unless given. All values are fixed at construction.
 */
using System;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class RecommendationBundle
    {
        public RecommendationBundle(MarsSuggestionItem source, MicroflowRecommendation recommendation, Boolean isStatic=false, Boolean isFolded=false)
        {
            this.Source = source;
            this.Recommendation = recommendation;
            this.IsStatic = isStatic;
            this.IsFolded = isFolded;
        }

        public MarsSuggestionItem Source { get; }
        public MicroflowRecommendation Recommendation { get; }
        public Boolean IsFolded { get; }
        public Boolean IsStatic { get; }
    }
}
