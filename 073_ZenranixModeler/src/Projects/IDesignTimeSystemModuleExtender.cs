/*
 * Contract for extending a project's system module; the interface is marked RegisterAll.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    [RegisterAll]
    public interface IDesignTimeSystemModuleExtender
    {
        void Extend(IProject project, IModule systemModule);
    }
}
