namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors
{
    using System.Collections.Generic;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Every implementation is registered, so each detector's Code must differ from all the others.
    /// </summary>
    [RegisterAll]
    public interface IStaticCodeAnalysisDetector
    {
        /// <summary>
        /// Gets the unique detector code.
        /// Its form is "SAXXX" where XXX is a number sequence that is unique for each detector.
        /// </summary>
        string Code { get; }

        /// <summary>
        /// Gets the detector code and unique name.
        /// </summary>
        string CodeDescription { get; }

        /// <summary>
        /// Scans the specified <see cref="StaticCodeAnalysisContext"/> and returns the problems found.
        /// </summary>
        /// <param name="context">The analysis context.</param>
        /// <returns>
        /// List Solution problems found.
        /// </returns>
        IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context);
    }
}
