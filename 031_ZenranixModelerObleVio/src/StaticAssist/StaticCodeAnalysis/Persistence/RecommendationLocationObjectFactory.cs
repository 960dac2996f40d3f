/*
 * Turns recommendations into storable records: each document location becomes an object ID plus a
 * full document path, and a recommendation becomes its code together with those records for its
 * unfiltered locations.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Persistence
{
    using Interfaces;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using System.Collections.Generic;

    [Service]
    class RecommendationLocationObjectFactory : IRecommendationLocationObjectFactory
    {
        public Option<RecommendationLocationObject> Create(ILocation location)
        {
            if (location is DocumentLocation documentLocation)
            {
                return new RecommendationLocationObject
                {
                    Uuid = documentLocation.Object.ID,
                    FullPath = DocumentPathProvider.GetFullPath(documentLocation.Object)
                };
            }

            // Locations that are not document locations have no stored form and yield none.
            return Option.None;
        }

        public StaticAssistReadRecommendation BuildRecommendationEntity(PerformanceBotRecommendation recommendation)
        {
            var objects = new List<RecommendationLocationObject>();

            // Non-filtered locations are used, so the record covers every location of the
            // recommendation and not only those kept after filtering; every call builds a new
            // record.
            foreach (var location in recommendation.NonFilteredLocations)
            {
                var locationObject = Create(location);
                if (locationObject.HasValue)
                {
                    objects.Add(locationObject.Value);
                }
            }

            return new StaticAssistReadRecommendation
            {
                Code = recommendation.Code,
                LocationObjects = objects
            };
        }
    }
}
