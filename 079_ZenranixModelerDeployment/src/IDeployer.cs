using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Deploys in different output forms; the boolean overloads report success instead of throwing.
    /// </summary>
    public interface IDeployer
    {
        void Clean(IProject project);

        /// <summary> Traditional deployment output </summary>
        void DeployForEclipse(IProject project, IConfiguration configuration, bool showSuccessDialog);

        /// <summary> Traditional deployment output </summary>
        /// <param name="updateRunningProject">When true, Java sources (and unchanged/new/deleted) files are updated in deployment directory and compiled into running frameworks target directory. No conversion to classes directory is done (yet)</param>
        /// <returns>True when it completed successfully, false on an error</returns>
        /// <exception cref="ModelLoadException">When the current project needs rebuild (XPath constraints outdated)</exception>
        bool DeployForRunning(IProject project, IConfiguration configuration, bool updateRunningProject);

        /// <summary>
        /// This overload takes no path; the overload below writes to the given MDA file.
        /// </summary>
        void CreateDeploymentArchive(IProject project);

        /// <param name="mdaFilePath">MDA file path.</param>
        /// <returns>True when it completed successfully, false on an error</returns>
        bool CreateDeploymentArchive(IProject project, string mdaFilePath);
    }
}
