/*
 * Read-only display wrapper over one PerformanceBotRecommendation. Code, documentation link and
 * short description come straight from it. Element, document and module texts are computed from
 * its cause location on every read, not stored.
 */
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Recommendations {
    public class PerformanceBotRecommendationModel {
        internal PerformanceBotRecommendationModel(PerformanceBotRecommendation recommendation) => OriginalRecommendation = recommendation;
        
        internal PerformanceBotRecommendation OriginalRecommendation { get; }

        internal string ElementText => OriginalRecommendation.CauseLocation.GetElementText();

        internal string DocumentText => OriginalRecommendation.CauseLocation.GetDocumentText();

        internal string ModuleText => OriginalRecommendation.CauseLocation.GetModuleText();

        internal string Code => OriginalRecommendation.Code;

        internal string DocumentationUrl => OriginalRecommendation.DocumentationUrl;

        internal string Message => OriginalRecommendation.ShortDescriptionForL1;
    }
}
