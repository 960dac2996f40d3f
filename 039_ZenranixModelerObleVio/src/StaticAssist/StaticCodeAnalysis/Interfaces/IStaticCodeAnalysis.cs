/*
 * Declares the controller that produces recommendations for a project, applies fixers
 * asynchronously, caches results per document and notifies listeners when the set of active
 * recommendations changes. It also declares the enums that group codes and name the kinds of
 * element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticCodeAnalysisController : InspectionIdHolder
    {
        /// <summary>
        /// Applies the automatic fix that is described in the StaticCodeAnalysisFix 
        /// </summary>
        Task<StaticCodeAnalysisFixResult> FixAsync(IStaticCodeAnalysisFixer fixer, PerformanceBotRecommendation recommendation, IUpdater updater);
        /// <summary>
        /// Get recommendations for the project. Also updates caches if necessary
        /// </summary>
        StaticCodeAnalysisResult GetRecommendations(IProject project, IProgressInfo progress);
        IReadOnlyDictionary<string, string> CodeDescriptions { get; }
        IReadOnlyDictionary<string, string> DocumentationUrls { get; }
     
        IReadOnlyDictionary<PerformanceBotCodeGroup, IEnumerable<string>> GroupCodes { get; }
        /// <summary>
        /// Raised through RaiseActiveRecommendationsChanged, which lets code outside the
        /// implementing class trigger the notification.
        /// </summary>
        event Action ActiveRecommendationsChanged;
        void RaiseActiveRecommendationsChanged();
        /// <summary>
        /// The Option result lets "nothing cached" be distinct from an empty list of
        /// recommendations.
        /// </summary>
        Option<IEnumerable<PerformanceBotRecommendation>> GetCachedRecommendationsByDocument(IDocumentObject doc);
        void ResetCache();

        Option<IEnumerable<PerformanceBotRecommendation>> FilterRecommendations(IEnumerable<PerformanceBotRecommendation> nonFilteredRecommendations);
    }

    public enum PerformanceBotCodeGroup
    {
        Page,
        Microflow,
        DomainModel
    }

    /// <summary>
    /// StaticAssistSuppression serializes this enum by member name through StringEnumConverter, so
    /// renaming a member changes how saved suppressions read back.
    /// </summary>
    public enum TypeOfElement
    {
        DomainModel,
        Page,
        Microflow,
        Rule,
        Module,
        MicroflowsRoot,
        PagesRoot,
        Nanoflow,
        Snippet
    }
}
