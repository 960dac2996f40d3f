/*
 * Contract for registering the extensions of changed add-on modules and returning the load info of
 * the newly registered ones.
 */
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.ProtectedModules;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    public interface IAddOnModuleExtensionLoader
    {
        IReadOnlyList<ExtensionLoadInfo> LoadExtensions(ProtectedModulesChange protectedModulesChange, LoadTrigger loadTrigger, IReadOnlyList<IProtectedModule> modulesToLoad);
    }
}
