/*
 * Bundles the project, its collected usages and an optional progress reporter into the single
 * argument that each detector receives. The controller collects usages once and shares this
 * context across all detectors.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticCodeAnalysisContext
    {
        public IProject Project { get; }
        /// <summary>
        /// May be null; the controller guards every use with the null-conditional operator.
        /// </summary>
        public IProgressInfo Progress { get; }
        public IUsages Usages { get; }

        public StaticCodeAnalysisContext(IProject project, IUsages usages, IProgressInfo progress)
        {
            Project = project;
            Progress = progress;
            Usages = usages;
        }
    }
}
