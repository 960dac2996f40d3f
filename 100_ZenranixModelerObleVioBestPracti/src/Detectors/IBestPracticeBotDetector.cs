/*
 * Declares the contract for a detector: it names the best practices it covers and yields
 * recommendations found in a bot context.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors
{
    [RegisterAll]
    public interface IBestPracticeBotDetector
    {
        IEnumerable<BestPractice> BestPractices { get; }

        IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context);
    }
}
