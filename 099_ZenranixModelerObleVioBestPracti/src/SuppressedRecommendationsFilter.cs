/*
 * Adapts the suppression controller into a recommendations filter. SuppressionsChanged is
 * re-raised as FilterChanged, so views refresh whenever suppressions or disabled codes change.
 * Each recommendation is mapped to Hidden, UserSuppressed or Active.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot;

[Service]
public class SuppressedRecommendationsFilter : IActiveRecommendationsFilter
{
    private readonly IBestPracticeSuppressionController suppressionController;

    public event Action? FilterChanged;

    public SuppressedRecommendationsFilter(IBestPracticeSuppressionController suppressionController)
    {
        this.suppressionController = suppressionController;

        suppressionController.SuppressionsChanged += OnSuppressionsChanged;
    }

    private void OnSuppressionsChanged()
    {
        FilterChanged?.Invoke();
    }

    public RecommendationFilterState GetRecommendationState(BestPracticeBotRecommendation recommendation)
    {
        // Disabled is checked first, so a recommendation that is both disabled and suppressed
        // reports Hidden.
        if (suppressionController.IsDisabled(recommendation))
        {
            return RecommendationFilterState.Hidden;
        }

        if (suppressionController.IsSuppressed(recommendation))
        {
            return RecommendationFilterState.UserSuppressed;
        }

        // Active is returned only when neither check applies, including while no project is open,
        // since both then return false.
        return RecommendationFilterState.Active;
    }

    public bool ShouldInclude(Common.ILocation location)
    {
        // Only location suppressions apply here. A disabled code does not exclude a location,
        // because it is handled per recommendation above.
        return !suppressionController.IsDisabled(location);
    }
}
