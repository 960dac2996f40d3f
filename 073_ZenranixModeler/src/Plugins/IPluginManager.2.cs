/*
 * Has the same four hooks as IPlugin, with the same arguments, plus a set of assemblies used for
 * storage, in which the HashSet keeps each assembly once.
 */
using System.Collections.Generic;
using System.Reflection;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Plugins
{
    public interface IPluginManager
    {
        void Init(IModelerCore modelerCore);

        void HandleProjectOpened(IProject project);

        void HandleProjectClosed(IProject project);

        void HandleProjectStructureChanged(IProject project);

        HashSet<Assembly> GetStorageAssemblies();
    }
}
