using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;

namespace Zenranix.Modeler.WebUI.Export
{
    /// <summary>
    /// Deployment worker that clears the generated runtime operations when a deployment starts (Init) and
    /// writes them once the client documents are written (BeforeBuild).
    /// </summary>
    [ServiceAttribute]
    public class RuntimeOperationsDeploymentWorker : IDeploymentWorker
    {
        private readonly IRuntimeOperationGenerator runtimeOperationGenerator;

        public RuntimeOperationsDeploymentWorker(IRuntimeOperationGenerator runtimeOperationGenerator)
        {
            this.runtimeOperationGenerator = runtimeOperationGenerator;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            switch (phase)
            {
                case DeploymentPhase.Init:
                    {
                        // In RuntimeOperations mode the existing definitions are kept, because
                        // this phase would otherwise wipe what the later persist phase relies on.
                        if (settings.Mode != DeploymentMode.RuntimeOperations)
                        {
                            runtimeOperationGenerator.Clear();
                        }
                    }
                    break;
                // Other phases fall through with no effect.
                // BeforeBuild is the first phase after GenerateFiles, in which the pages and nanoflows are written.
                case DeploymentPhase.BeforeBuild:
                    {
                        ExportRuntimeOperations(project);
                    }
                    break;
            }
        }

        private void ExportRuntimeOperations(IProject project)
        {
            // The generation time is recorded under the same measurement code as the global modern
            // web export.
            using (PerformanceLogger.Measure(504))
            {
                runtimeOperationGenerator.Generate(project);
            }
        }
    }
}
