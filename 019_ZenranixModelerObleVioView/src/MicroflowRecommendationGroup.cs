/*
 * Builds display groups from a flat list of recommendations. GroupSuggestions drops bundles whose
 * descriptions repeat, keeping the first occurrence. It buckets the rest by each recommendation's
 * group key and makes one group per bucket, taking the name and properties from the bucket's first
 * recommendation. The public constructor instead fixes the properties to no truncation and 5.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.ActionRecommendations;

namespace Zenranix.Modeler.ObleVio.View
{
    public sealed class MicroflowRecommendationGroup
    {
        public MicroflowRecommendationGroup(string description,
            List<RecommendationBundle> recommendations)
            : this(description, recommendations, new RecommendationGroupProperties(
                RecommendationTruncationMode.None, 5))
        {
        }

        private MicroflowRecommendationGroup(string description,
            List<RecommendationBundle> recommendations,
            RecommendationGroupProperties groupProperties)
        {
            Description = description;
            // A null list becomes an empty one, so Recommendations is never null.
            Recommendations = recommendations ?? new List<RecommendationBundle>();
            GroupProperties = groupProperties;
        }

        public static List<MicroflowRecommendationGroup> GroupSuggestions(
            List<RecommendationBundle> recommendations)
        {
            var resultList = new List<MicroflowRecommendationGroup>();
            // Distinct runs before GroupBy, so a description is never repeated across groups or
            // within one.
            var groups = recommendations
                .Distinct(new MicroflowRecommendationEqualityComparer())
                .GroupBy(r => r.Recommendation.RecommendationGroup);

            foreach (var group in groups)
            {
                // GroupBy never yields an empty bucket, so the First call in
                // GetGroupRepresentative always finds an element here.
                var groupRecommendations = group.ToList();
                string groupName = GetGroupName(groupRecommendations, group.Key);
                RecommendationGroupProperties groupProperties = GetGroupProperties(groupRecommendations);

                resultList.Add(new MicroflowRecommendationGroup(groupName,
                    groupRecommendations, groupProperties));
            }

            return resultList.ToList();
        }

        private static string GetGroupName(List<RecommendationBundle> groupRecommendations, string generalName)
        {
            // For example, a bucket of three bundles is named by its shared group key. A bucket of
            // one takes that recommendation's own Description, unless its properties say a generic
            // recommendation is always present.
            bool combinableRecommendationGroup = groupRecommendations.Count > 1 ||
                                                 GetGroupProperties(groupRecommendations)
                                                     .AlwaysHasGenericRecommendation;

            return combinableRecommendationGroup
                ? generalName
                : GetGroupRepresentative(groupRecommendations).Description;
        }

        private static RecommendationGroupProperties GetGroupProperties(
            List<RecommendationBundle> groupRecommendations)
        {
            return GetGroupRepresentative(groupRecommendations).GroupProperties;
        }

        private static MicroflowRecommendation GetGroupRepresentative(List<RecommendationBundle> groupRecommendations)
        {
            return groupRecommendations.First().Recommendation;
        }

        public string Description { get; }

        public List<RecommendationBundle> Recommendations { get; }

        public RecommendationGroupProperties GroupProperties { get; }
    }
}
