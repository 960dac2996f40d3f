/*
 * Makes a project file opener for one path, optionally flagged as new.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    interface IProjectFileOpenerUIFactory
    {
        IProjectFileOpenerUI Create(string projectFilePath, bool isNewProject = false);
    }
}
