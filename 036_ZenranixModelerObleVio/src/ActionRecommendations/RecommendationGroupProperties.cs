/*
 * Describes how a recommendation group is truncated: a mode and a maximum size, defaulting to
 * ToSingleGeneric and 5.
 */
using System;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class RecommendationGroupProperties
    {
        public RecommendationTruncationMode TruncationMode { get; }
        public Int32 MaximumSize { get; }

        public RecommendationGroupProperties(
            RecommendationTruncationMode truncationMode = RecommendationTruncationMode.ToSingleGeneric,
            Int32 maximumSize = 5)
        {
            this.TruncationMode = truncationMode;
            this.MaximumSize = maximumSize;
        }

        /// <summary>
        /// True only for ToTopNWithGeneric; ToSingleGeneric gives false.
        /// </summary>
        public Boolean AlwaysHasGenericRecommendation =>
            this.TruncationMode == RecommendationTruncationMode.ToTopNWithGeneric;
    }
}
