/*
 * Opens and imports projects from the UI: by dialog, by recent path, from a Sprintr project by id
 * or object, from a project file, from a directory, or from a package.
 */
using Ionic.Zip;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public interface IProjectOpenerUI
    {
        void SelectAndOpenProject();

        void OpenRecentProject(string projectFilePath);

        OpenProjectStatus OpenSprintrProject(string sprintrProjectID);
        OpenProjectStatus OpenSprintrProject(ISprintrProject sprintrProject);

        /// <summary>
        /// Returns an OpenProjectResult, while OpenSprintrProject and OpenProject return an
        /// OpenProjectStatus.
        /// </summary>
        OpenProjectResult OpenFileProject(string projectFilePath);
        OpenProjectStatus OpenProject(string projectDirectory);

        void SimpleOpenProject();

        void ImportProjectPackage(string packageFilePath);
        void OpenOrImportProject(string projectPath);
    }
}
