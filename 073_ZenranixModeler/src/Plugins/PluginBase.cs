using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Plugins;

/// <summary>
/// Every hook is an empty default, so a plugin overrides only the events it needs.
/// </summary>
public abstract class PluginBase<TSelf> : IPlugin where TSelf : PluginBase<TSelf>
{
    public virtual void Init()
    {
    }

    public virtual void HandleProjectOpened(IProject project)
    {
    }

    public virtual void HandleProjectClosed(IProject project)
    {
    }

    public virtual void HandleProjectStructureChanged(IProject project)
    {
    }
}
