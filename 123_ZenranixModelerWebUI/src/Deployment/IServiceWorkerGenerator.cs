/*
 * ShouldBeGenerated decides from the project and settings whether to call Generate, which reads an
 * input file path and writes an output file path.
 */
using Zenranix.Modeler.Deployment;

namespace Zenranix.Modeler.WebUI.Deployment
{
    public interface IServiceWorkerGenerator
    {
        bool ShouldBeGenerated(Zenranix.Modeler.Core.IProject project, DeploymentSettings settings);

        void Generate(Zenranix.Modeler.Core.IProject project, string inputFilePath, string outputFilePath);
    }
}
