/*
 * Bundles the project, usages and progress reporter handed to static code analysis; the
 * constructor stores them as given and the properties are read-only afterwards.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public class StaticCodeAnalysisContext
    {
        public IProject Project { get; }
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
