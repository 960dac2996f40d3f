/*
 * Base for plugins that supplies empty lifecycle hooks to override and a static Instance resolved
 * from the service locator by the concrete type TSelf.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Plugins;

public abstract class PluginBase<TSelf> : IPlugin where TSelf : PluginBase<TSelf>
{
    public static TSelf Instance => ServiceLocator.Resolve<TSelf>();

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
