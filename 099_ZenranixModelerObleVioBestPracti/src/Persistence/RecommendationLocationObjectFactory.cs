/*
 * Turns recommendations into the entity form used to store and look up suppressions. Only document
 * locations produce a location object, made of the object's ID and its readable path. Other
 * location kinds are skipped. A recommendation whose locations are all non-document therefore
 * yields an entity with its code and an empty location list.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.Utility;
using PerformanceBotReadRecommendation = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistReadRecommendation;
using RecommendationLocationObject = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.RecommendationLocationObject;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;

[Service]
internal class RecommendationLocationObjectFactory : IRecommendationLocationObjectFactory
{
    public Option<RecommendationLocationObject> Create(ILocation location)
    {
        if (location is DocumentLocation documentLocation)
        {
            // Uuid comes from the location's Object, not its Document, so a suppression entity
            // points at the specific element.
            return new RecommendationLocationObject
            {
                Uuid = documentLocation.Object.ID,
                FullPath = DocumentPathProvider.GetFullPath(documentLocation.Object)
            };
        }

        return Option.None;
    }

    public PerformanceBotReadRecommendation BuildRecommendationEntity(BestPracticeBotRecommendation recommendation)
    {
        var locationObjects = new List<RecommendationLocationObject>();
        // Locations are taken in NonFilteredLocations order, so filtering applied elsewhere does
        // not change what is stored.
        foreach (var location in recommendation.NonFilteredLocations)
        {
            var option = Create(location);
            if (option.HasValue)
            {
                locationObjects.Add(option.Value);
            }
        }

        return new PerformanceBotReadRecommendation
        {
            Code = recommendation.Code,
            LocationObjects = locationObjects
        };
    }
}
