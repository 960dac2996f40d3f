/*
 * Creates a project from an app template using the given settings.
 */
namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IProjectCreator
    {
        void CreateProject(AppTemplate template, AppSettings settings);
    }
}
