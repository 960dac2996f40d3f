using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment.Build.Scripts
{
    /// <summary>
    /// Every build tool is registered; Name tells them apart.
    /// </summary>
    [RegisterAll]
    public interface IBuildTool
    {
        /// <summary>
        /// Identifier of the tool, for example Gradle.
        /// </summary>
        string Name { get; }

        void GenerateBuildFile(IProject project, DeploymentSettings settings, DeploymentConfig config);

        /// <param name="project">Project that has a build file (Gradle project) generated with IBuildTool.GenerateBuildFile()</param>
        /// <returns>Success when the build tool ran succesfully</returns>
        Result Run(IProject project, DeploymentSettings settings, string[] targets, IProgressInfo info);
    }
}
