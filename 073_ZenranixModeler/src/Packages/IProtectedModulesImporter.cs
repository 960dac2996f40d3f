/*
 * Imports protected modules from a project directory into a target Project.
 */
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Packages
{
    public interface IProtectedModulesImporter
    {
        void ImportProtectedModules(
            string projectDirectory,
            Project targetProject);
    }
}
