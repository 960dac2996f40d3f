namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The Git version control system: operations for Git take it as their system and declare it in
    /// their signature, so VersionControlManager finds them for Git projects.
    /// </summary>
    public interface IGitVersionControlSystem : Api.IVersionControlSystem
    {
    }
}
