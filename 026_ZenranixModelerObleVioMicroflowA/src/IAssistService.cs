/*
 * Declares the assist service for one microflow, its factory, and the caller that asks Mars for
 * suggestions, together with the public and internal status enums. The service reports status
 * changes through an event, is initialized and refreshed asynchronously, and returns
 * recommendation bundles per suggestion point. The caller returns suggestion items keyed by
 * suggestion point and can be cancelled.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public enum AssistServiceStatus
    {
        /// <summary>
        /// Each public status carries a Description text: Ready, Thinking or Offline.
        /// </summary>
        [System.ComponentModel.Description("Ready")]
        Idle,
        [System.ComponentModel.Description("Thinking")]
        Busy,
        [System.ComponentModel.Description("Offline")]
        Offline
    }

    /// <summary>
    /// A finer status set than AssistServiceStatus, with separate ping, reachability and failure
    /// states.
    /// </summary>
    public enum AssistServiceInternalStatus
    {
        Idle,
        Busy,
        ApiReachable,
        Pinging,
        AuthenticationFailure,
        ApiCallFailure
    }

    public interface IAssistService : IDisposable
    {
        IMicroflowBase Microflow { get; }
        event Action<AssistServiceStatus> AssistServiceStateUpdated;
        Task Initialize();
        IEnumerable<RecommendationBundle> GetRecommendations(ISuggestionPoint suggestionPoint);
        Task UpdateSuggestions();
    }

    public interface IAssistServiceFactory
    {
        IAssistService Create(IMicroflowBase microflowBase, IObleVioSuggestionPointFinder assistSuggestionPointFinder);
    }

    public interface IAssistServiceCaller
    {
        Task<Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>> GetRecommendationsFromMars(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints, CancellationToken cancellationToken);
    }
}
