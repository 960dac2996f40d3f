namespace Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

/// <summary>
/// A document that belongs to the project as a whole, e.g. the project settings.
/// </summary>
public interface IProjectDocument : IAbstractUnit
{
}
