/*
 * Declares ways to open a project: from a file path, a directory, a Sprintr project id or object,
 * or a package.
 */
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public interface IProjectOpenerUI
    {
        void SelectAndOpenProject();

        void OpenRecentProject(string projectFilePath);
        void OpenSprintrProject(string sprintrProjectID);
        void OpenSprintrProject(ISprintrProject sprintrProject);
        /// <summary>
        /// Only this member hands its outcome back to the caller; the others return nothing.
        /// </summary>
        OpenProjectResult OpenFileProject(string projectFilePath);
        void OpenProject(string projectDirectory);

        void SimpleOpenProject();

        void ImportProjectPackage(string packageFilePath);

        void OpenOrImportProject(string projectPath);
    }

}
