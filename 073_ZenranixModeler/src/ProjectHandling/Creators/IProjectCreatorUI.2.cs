/*
 * Creates a new project from the given AppTemplate.
 */
namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IProjectCreatorUI
    {
        void CreateProject(AppTemplate template);
    }
}
