using Zenranix.Modeler.DomainModels.Serialization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Protection;

namespace Zenranix.Modeler.Packages
{
    public interface IProtectedModulesImporter
    {
        /// <summary>
        /// Takes the concrete Project, not IProject, together with its directory on disk.
        /// </summary>
        void ImportProtectedModules(
            string projectDirectory,
            Project targetProject);
    }
}
