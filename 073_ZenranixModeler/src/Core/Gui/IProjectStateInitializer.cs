/*
 * Hook called after a project loads, told whether the project is new.
 */
namespace Zenranix.Modeler.Core.Gui
{
    public interface IProjectStateInitializer
    {
        void OnProjectLoaded(IProject project, bool isNewProject);
    }
}
