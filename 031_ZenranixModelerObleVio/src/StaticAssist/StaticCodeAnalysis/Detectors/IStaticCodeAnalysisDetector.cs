/*
 * Contract for one static-analysis check: it exposes an identifying code, a description, a
 * documentation URL and a code group, and turns an analysis context into recommendations.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors
{
    [RegisterAll]
    public interface IStaticCodeAnalysisDetector
    {
        String Code { get; }
        String CodeDescription { get; }
        String DocumentationUrl { get; }

        PerformanceBotCodeGroup CodeGroup { get; }

        /// <summary>
        /// Returns a sequence of recommendations, which may be empty.
        /// </summary>
        IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context);
    }
}
