/*
 * Adds user or App Store modules to a project and deletes modules. It also moves one module before
 * or after a target module, depending on the after flag.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.MergeLib;

namespace Zenranix.Modeler.Operations
{
    public interface IModuleHandler
    {
        void AddUserModule(IProject project, IModule module);
        void AddAppStoreModule(IProject project, IModule module);
        void DeleteModule(IProject project, IModule module);
        void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after);
    }
}
