using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Implemented by microflow context menus that are visible in the microflow editor and
    /// in the navigation view.
    /// </summary>
    public interface IMicroflowContextMenu
    {
        /// <summary>
        /// Registers all tasks in the given registry.
        /// </summary>
        void RegisterTasks(TaskRegistry registry, IMicroflow microflow);
    }
}
