using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Plugins
{
    /// <summary>
    /// An intrisic plugin to the modeler. This plugin should not call the UI.
    /// </summary>
    [RegisterAll]
    public interface IPlugin
    {
        /// <summary>
        /// Receives the core; the handlers below are told about project opening, closing and
        /// structure changes.
        /// </summary>
        void Init(IModelerCore modelerCore);

        void HandleProjectOpened(IProject project);

        void HandleProjectClosed(IProject project);

        void HandleProjectStructureChanged(IProject project);
    }
}
