using Zenranix.StudioPro.ExtensionsAPI;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Shows what the loaded extensions add to the IDE's own places (menus, top bar, panes) while they are loaded.
    /// </summary>
    public interface IUIExtensionHost
    {
        void Add(IEnumerable<ExtensionBase> extensions);

        /// <summary>
        /// Takes away what the extensions added.
        /// </summary>
        void Remove(IEnumerable<ExtensionBase> extensions);
    }
}
