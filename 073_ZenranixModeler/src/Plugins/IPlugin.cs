using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins;

/// <summary>
/// Project handlers receive the project on every call rather than once in Init.
/// </summary>
[RegisterAll]
public interface IPlugin
{
    /// <summary>
    /// Called during registration of the plugin.
    /// </summary>
    void Init();

    /// <summary>
    /// Initializes the project related structures of the plugin.
    /// </summary>
    /// <param name="project">The project that has been opened.</param>
    void HandleProjectOpened(IProject project);

    /// <summary>
    /// Destroys project related structures of the plugin.
    /// </summary>
    void HandleProjectClosed(IProject project);

    /// <summary>
    /// Called whenever project structure has been initialized.
    /// </summary>
    void HandleProjectStructureChanged(IProject project);
}
