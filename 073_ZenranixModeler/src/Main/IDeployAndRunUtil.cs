using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Each operation first makes sure documents are saved and a JDK 11 is configured. Otherwise it
    /// returns without acting.
    /// </summary>
    public interface IDeployAndRunUtil: Utility.IService
    {
        /// <summary>
        /// Clean all temporary files. 
        /// </summary>
        void Clean(Core.IProject project);

        /// <summary>
        /// Creates a deployment folder and puts all the needed files there.
        /// </summary>
        void Deploy(IProject project, bool showSuccessDialog);

        /// <summary>
        /// Creates a deployment zip file.
        /// </summary>
        void CreateDeploymentArchive(IProject project);

        /// <summary>
        /// Runs the model on this machine.
        /// </summary>
        void Run(Core.IProject project);
    }
}
