/*
 * Base for detectors that each check exactly one best practice. Subclasses supply the practice and
 * the detection logic. The explicit interface members report that single practice and run
 * detection only when allowed.
 */
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors {
    public abstract class SingleBestPracticeDetectorBase : IBestPracticeBotDetector {
        protected abstract BestPractice BestPractice { get; }
        IEnumerable<BestPractice> IBestPracticeBotDetector.BestPractices => new[] { BestPractice };

        protected abstract IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context);

        IEnumerable<BestPracticeBotRecommendation> IBestPracticeBotDetector.DetectRecommendations(BestPracticeBotContext context) {
            // Detection runs only while inspection is not cancelled and the context has this
            // practice enabled. Otherwise the caller gets an empty sequence, never null.
            if(!context.Progress.IsInspectionCancelled && context.IsEnabled(BestPractice)) {
                return DetectRecommendations(context);
            }
            IEnumerable<BestPracticeBotRecommendation> recommendations = Enumerable.Empty<BestPracticeBotRecommendation>();
            return recommendations;
        }
    }
}
