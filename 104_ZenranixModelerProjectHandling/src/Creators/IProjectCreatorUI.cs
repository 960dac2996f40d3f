/*
 * Declares the entry point for creating a new project from an app template.
 */
namespace Zenranix.Modeler.ProjectHandling.Creators
{
  public interface IProjectCreatorUI
  {
    void CreateProject(AppTemplate template);
  }
}
