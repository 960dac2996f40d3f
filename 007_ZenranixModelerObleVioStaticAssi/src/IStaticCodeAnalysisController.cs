/*
 * Declares the analysis entry points: GetProblems analyses a project while reporting progress and
 * returns a StaticCodeAnalysisResult, FixAsync applies a chosen fixer to a problem asynchronously
 * with an updater, and two properties expose the detector count and code descriptions.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility.Progress;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticCodeAnalysisController
    {
        Task<StaticCodeAnalysisFixResult> FixAsync(IStaticCodeAnalysisFixer fixer, StaticCodeAnalysisProblem problem, IUpdater updater);
        int DetectorCount { get; }
        StaticCodeAnalysisResult GetProblems(IProject project, IProgressInfo progress);
        IReadOnlyDictionary<string, string> CodeDescriptions { get; }
    }
}
