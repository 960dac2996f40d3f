/*
 * Creates a project from an app template; TemplateSource lists template origins.
 */
namespace Zenranix.Modeler.ProjectHandling.Creators;

public interface IProjectCreatorUI
{
    void CreateProject(AppTemplate template);
}

public enum TemplateSource
{
    Blank,
    AppStore,
    FromDisk,
}
