using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.Modules
{
    /// <summary>
    /// Keeps a module's files on disk in step when the module is moved, renamed or deleted.
    /// </summary>
    public interface IModuleResourceManager
    {
        bool UpdateFileSystemForMove(IModule module, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);

        void UpdateFileSystemForDelete(IModule module);
    }
}
