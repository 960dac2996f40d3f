/*
 * Disposable contract for a service that is initialized, refreshes suggestions asynchronously,
 * reports status changes through an event and returns recommendation bundles for each suggestion
 * point.
 */
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.ObleVio
{
    public interface IAssistService : IDisposable
    {
        event Action<AssistServiceStatus> AssistServiceStateUpdated;

        Task Initialize();

        Task UpdateSuggestions();

        System.Collections.Generic.IEnumerable<ActionRecommendations.RecommendationBundle> GetRecommendations(ISuggestionPoint suggestionPoint);
    }
}
