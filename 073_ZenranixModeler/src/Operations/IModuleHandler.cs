/*
 * Module operations: add user or app store modules, delete a module, and move one module before or
 * after another.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Operations
{
    public interface IModuleHandler
    {
        void AddUserModule(IProject project, IModule module);
        void AddAppStoreModule(IProject project, IModule module);
        void DeleteModule(IModule module);
        void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after);
    }
}
