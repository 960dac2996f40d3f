using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins;

/// <summary>
/// Handles all the plugins.
/// </summary>
[Service]
public class PluginManager : IPluginManager
{
    private readonly IEnumerable<IPlugin> plugins;
    private readonly IGuiThreadExecutor guiThreadExecutor;

    public PluginManager(IEnumerable<IPlugin> plugins, IProjectManager projectManager,
        IGuiThreadExecutor guiThreadExecutor)
    {
        this.plugins = plugins;
        this.guiThreadExecutor = guiThreadExecutor;

        // The project is read when the event fires, so plugins get whichever project is current
        // then.
        projectManager.ProjectStructureChanged +=
            () => HandleProjectStructureChanged(projectManager.Project);
    }

    public void Init(bool hasGui)
    {
        // With a GUI, each plugin's Init goes through the GUI thread executor. Without one, Init
        // runs on the calling thread. The System module's plugin comes last: it opens and converts
        // the bundled System app, which needs the others' registrations (the document types, the
        // conversions); in one assembly the plugins come in the order of their namespaces.
        var ordered = plugins.OrderBy(plugin => plugin is SystemModulePlugin);
        if (hasGui)
        {
            ordered.ForEach(plugin => { guiThreadExecutor.Execute(plugin.Init); });
        }
        else
        {
            ordered.ForEach(plugin => { plugin.Init(); });
        }
    }

    public void HandleProjectOpened(IProject project)
    {
        // Plugins are notified in enumeration order. An exception from one stops the rest from
        // being notified.
        foreach (IPlugin plugin in plugins)
        {
            plugin.HandleProjectOpened(project);
        }
    }

    public void HandleProjectClosed(IProject project)
    {
        foreach (IPlugin plugin in plugins)
        {
            plugin.HandleProjectClosed(project);
        }
    }

    public void HandleProjectStructureChanged(IProject project)
    {
        foreach (IPlugin plugin in plugins)
        {
            plugin.HandleProjectStructureChanged(project);
        }
    }

    public HashSet<System.Reflection.Assembly> GetStorageAssemblies()
    {
        // The executing assembly is always included. The set collapses plugins that share an
        // assembly.
        return new[] { System.Reflection.Assembly.GetExecutingAssembly() }.Concat(plugins.Select(p => p.GetType().Assembly)).ToSet();
    }
}
