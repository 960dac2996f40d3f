using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Adds deployment steps to a process; the flags decide which steps are added.
    /// </summary>
    public interface IDeploymentProcessBuilder
    {
        /// <param name="updateRunningProject">When true, Java sources (and unchanged/new/deleted) files are updated in deployment directory and compiled into running frameworks target directory. No conversion to classes directory is done (yet)</param>
        void AddRunSteps(IProcess process, IProject project, IConfiguration configuration, bool updateRunningProject, bool generateFullJavaDebugInfo);
        void AddDeploySteps(IProcess process, IProject project, IConfiguration configuration, bool generateFullJavaDebugInfo);
        void AddCleanSteps(IProcess process, IProject project);
        void AddPackageSteps(IProcess process, IProject project, string mdaFilePath, bool generateFullJavaDebugInfo);
        /// <summary>
        /// Adds the steps that build a versioned package at the given path.
        /// </summary>
        void AddVersionedPackageSteps(IProcess process, IProject project, string mdaFilePath);

        DeploymentSettings DeploymentSettings { get; }
    }
}
