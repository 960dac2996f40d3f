/*
 * Declares plugin-manager startup with a GUI flag and project open, close and structure-change
 * notifications.
 */
using System.Collections.Generic;
using System.Reflection;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Plugins;

public interface IPluginManager
{
    void Init(bool hasGui);
    void HandleProjectOpened(IProject project);
    void HandleProjectClosed(IProject project);
    void HandleProjectStructureChanged(IProject project);
    /// <summary>
    /// A HashSet holds each assembly at most once.
    /// </summary>
    HashSet<Assembly> GetStorageAssemblies();
}
