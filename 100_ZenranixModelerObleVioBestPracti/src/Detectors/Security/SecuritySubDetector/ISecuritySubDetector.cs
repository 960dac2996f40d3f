/*
 * Declares a security sub-detector tied to one best practice. It yields recommendations from a
 * security bot context together with the member and entity security usage collections. Each
 * implementation covers a single best practice, unlike IBestPracticeBotDetector, which exposes a
 * collection.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecuritySubDetector
{
    [RegisterAll]
    public interface ISecuritySubDetector
    {
        BestPractice BestPractice { get; }

        IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(
            SecurityBotContext context, 
            MemberSecurityUsageCollection memberSecurityUsageCollection, 
            EntitySecurityUsageCollection entitySecurityUsageCollection);
    }
}
