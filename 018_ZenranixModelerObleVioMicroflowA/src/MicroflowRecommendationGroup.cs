/*
 * Turns a flat list of recommendation bundles into display groups. Duplicates by description are
 * dropped first, then the rest are grouped by their recommendation's group key. The first bundle
 * in each group decides the group's properties, and with them whether the group is named after
 * that single bundle or after its key.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public sealed class MicroflowRecommendationGroup
    {
        public static List<MicroflowRecommendationGroup> GroupSuggestions(List<RecommendationBundle> recommendations)
        {
            List<MicroflowRecommendationGroup> groupedSuggestions = new List<MicroflowRecommendationGroup>();

            // Distinct keeps the first bundle for each description, and GroupBy keeps groups in
            // the order their keys first appear, so the output order follows the input.
            foreach (var groupedRecommendations in recommendations.Distinct(new MicroflowRecommendationEqualityComparer()).GroupBy(r => r.Recommendation.RecommendationGroup))
            {
                var groupRecommendations = groupedRecommendations.ToList();
                string groupName = GetGroupName(groupRecommendations, groupedRecommendations.Key);
                RecommendationGroupProperties groupProperties = GetGroupProperties(groupRecommendations);

                groupedSuggestions.Add(new MicroflowRecommendationGroup(groupName, groupRecommendations, groupProperties));
            }

            return groupedSuggestions.ToList();
        }

        private static string GetGroupName(List<RecommendationBundle> groupRecommendations, string generalName)
        {
            // A group of exactly one bundle shows that bundle's description unless its properties
            // require a generic entry. For example, a lone bundle described "Retrieve by
            // association" names its group with that text, while two bundles fall back to the
            // group key.
            return groupRecommendations.Count <= 1 && !GetGroupProperties(groupRecommendations).AlwaysHasGenericRecommendation
                ? GetGroupRepresentative(groupRecommendations).Description
                : generalName;
        }

        private static RecommendationGroupProperties GetGroupProperties(List<RecommendationBundle> groupRecommendations)
        {
            return GetGroupRepresentative(groupRecommendations).GroupProperties;
        }

        /// <summary>
        /// GroupBy never yields an empty group, so First always finds an element here.
        /// </summary>
        private static MicroflowRecommendation GetGroupRepresentative(List<RecommendationBundle> groupRecommendations)
        {
            return groupRecommendations.First().Recommendation;
        }

        /// <summary>
        /// Groups built directly default to folding into a single generic entry past 5.
        /// </summary>
        public MicroflowRecommendationGroup(string? description, List<RecommendationBundle> recommendations) : this(description, recommendations, new RecommendationGroupProperties(RecommendationTruncationMode.ToSingleGeneric, 5))
        {
        }

        private MicroflowRecommendationGroup(string? description, List<RecommendationBundle> recommendations, RecommendationGroupProperties groupProperties)
        {
            Description = description;
            // A null list becomes an empty one, so Recommendations is never null.
            Recommendations = recommendations ?? new List<RecommendationBundle>();
            GroupProperties = groupProperties;
        }

        public string? Description { get; }
        public List<RecommendationBundle> Recommendations { get; }
        public RecommendationGroupProperties GroupProperties { get; }
    }
}
